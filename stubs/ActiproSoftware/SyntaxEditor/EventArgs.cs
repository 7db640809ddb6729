// Stand-in for Actipro SyntaxEditor 4: the editor's event delegates, event data and enums.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public delegate void AutoReplaceEventHandler(object sender, AutoReplaceEventArgs e);
    public delegate void CodeSnippetEventHandler(object sender, CodeSnippetEventArgs e);
    public delegate void CodeSnippetFieldEventHandler(object sender, CodeSnippetFieldEventArgs e);
    public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);
    public delegate void CutCopyDragEventHandler(object sender, CutCopyDragEventArgs e);
    public delegate void IndicatorEventHandler(object sender, IndicatorEventArgs e);
    public delegate void SyntaxLanguageEventHandler(object sender, SyntaxLanguageEventArgs e);
    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);
    public delegate void UndoRedoStateChangedEventHandler(object sender, UndoRedoStateChangedEventArgs e);
    public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);
    public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);
    public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);
    public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
    public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);
    public delegate void EditorViewMouseEventHandler(object sender, EditorViewMouseEventArgs e);
    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
    public delegate void SyntaxEditorSplitEventHandler(object sender, SyntaxEditorSplitEventArgs e);

    // The plain control has no UI for these; they are declared for its callers and never raised.
    public class AutoReplaceEventArgs : EventArgs { }

    public class CodeSnippetEventArgs : EventArgs { }

    public class CodeSnippetFieldEventArgs : EventArgs { }

    public class CutCopyDragEventArgs : EventArgs { }

    public class SyntaxEditorSplitEventArgs : EventArgs { }

    public class ContextMenuRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing sets this in the stub, so it is always Point.Empty (0, 0), unlike the library,
        /// which reports the point where the menu was asked for.
        /// </summary>
        public Point MenuLocation { get; }
    }

    public class SmartIndentEventArgs : EventArgs
    {
        public int IndentAmount { get; set; }
    }

    public class TriggerEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing sets this in the stub, so it is always null, and so is Trigger.Key; the library
        /// passes the trigger that fired.
        /// </summary>
        public Trigger Trigger { get; }
    }

    public class Trigger
    {
        public string Key { get; }
    }

    public class IndicatorEventArgs : EventArgs { }

    public class DocumentModificationEventArgs : EventArgs
    {
        internal DocumentModificationEventArgs(int offset, string deletedText, string insertedText)
        {
            Offset = offset;
            DeletedText = deletedText;
            InsertedText = insertedText;
        }

        public int Offset { get; }

        public string DeletedText { get; }

        public string InsertedText { get; }
    }

    public class SyntaxLanguageEventArgs : EventArgs
    {
        internal SyntaxLanguageEventArgs(SyntaxLanguage language) { Language = language; }

        public SyntaxLanguage Language { get; }
    }

    public class UndoRedoStateChangedEventArgs : EventArgs
    {
        internal UndoRedoStateChangedEventArgs(bool enabledStatesChanged) { EnabledStatesChanged = enabledStatesChanged; }

        /// <summary>True when CanUndo or CanRedo changed.</summary>
        public bool EnabledStatesChanged { get; }
    }

    public class IncrementalSearchEventArgs : EventArgs
    {
        internal IncrementalSearchEventArgs(IncrementalSearchEventType eventType, ICollection<TextRange> resultSet)
        {
            EventType = eventType;
            ResultSet = resultSet;
        }

        public IncrementalSearchEventType EventType { get; }

        /// <summary>The matches found.</summary>
        public ICollection<TextRange> ResultSet { get; }
    }

    public class KeyTypingEventArgs : EventArgs
    {
        internal KeyTypingEventArgs(char keyChar) { KeyChar = keyChar; }

        public char KeyChar { get; }
    }

    public class KeyTypedEventArgs : EventArgs
    {
        internal KeyTypedEventArgs(char keyChar) { KeyChar = keyChar; }

        public char KeyChar { get; }
    }

    public class PasteDragDropEventArgs : EventArgs
    {
        internal PasteDragDropEventArgs(PasteDragDropSource source, IDataObject dataObject, string text, DragEventArgs dragEventArgs)
        {
            Source = source;
            DataObject = dataObject;
            Text = text;
            DragEventArgs = dragEventArgs;
        }

        public PasteDragDropSource Source { get; }

        public IDataObject DataObject { get; }

        /// <summary>The text to insert; null or empty inserts nothing.</summary>
        public string Text { get; set; }

        /// <summary>The drop's data when <see cref="Source"/> is DragDrop.</summary>
        public DragEventArgs DragEventArgs { get; }
    }

    public class SelectionEventArgs : EventArgs
    {
        internal SelectionEventArgs(DocumentPosition displayCaretDocumentPosition, int displayCaretCharacterColumn)
        {
            DisplayCaretDocumentPosition = displayCaretDocumentPosition;
            DisplayCaretCharacterColumn = displayCaretCharacterColumn;
        }

        /// <summary>The caret's 1-based line and character.</summary>
        public DocumentPosition DisplayCaretDocumentPosition { get; }

        /// <summary>The caret's 1-based column, tabs expanded.</summary>
        public int DisplayCaretCharacterColumn { get; }
    }

    public class EditorViewMouseEventArgs : MouseEventArgs
    {
        internal EditorViewMouseEventArgs(MouseEventArgs e, SyntaxEditorHitTestResult hitTestResult)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            HitTestResult = hitTestResult;
        }

        public SyntaxEditorHitTestResult HitTestResult { get; }

        /// <summary>Markup shown as a tooltip after a hover.</summary>
        public string ToolTipText { get; set; }

        public bool Cancel { get; set; }
    }

    public class SyntaxEditorHitTestResult
    {
        internal SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget target, int displayLineIndex, IToken token)
        {
            Target = target;
            DisplayLineIndex = displayLineIndex;
            Token = token;
        }

        public SyntaxEditorHitTestTarget Target { get; }

        public int DisplayLineIndex { get; }

        /// <summary>The token under the point, or null.</summary>
        public IToken Token { get; }
    }

    /// <summary>
    /// The stub has only two targets; the library's hit test tells more regions of the view apart,
    /// so a switch on this value sees fewer cases here.
    /// </summary>
    public enum SyntaxEditorHitTestTarget
    {
        IndicatorMargin,
        TextArea
    }

    public enum IncrementalSearchEventType
    {
        Activate,
        Search,
        Deactivate
    }

    public enum PasteDragDropSource
    {
        Paste,
        DragDrop
    }

    public enum LocationToPositionAlgorithm
    {
        CharacterBounds
    }

    public enum SyntaxEditorSplitType
    {
        None,
        ConfigurableSplit
    }

    public enum LineTerminator
    {
        CarriageReturnLineFeed,
        LineFeed
    }

    public enum HtmlExportType
    {
        FormattedPage
    }
}
