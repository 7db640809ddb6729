// Stand-in for Actipro SyntaxEditor 4: IntelliPrompt parameter info and quick info (plain stand-in: tooltip-like popups showing markup as plain text).
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPromptParameterInfo
    {
        private readonly SyntaxEditor editor;
        private IntelliPromptPopup popup;
        private int validStart = -1, validEnd = -1;

        internal IntelliPromptParameterInfo(SyntaxEditor editor)
        {
            this.editor = editor;
            editor.DocumentTextChanged += (sender, e) => OnEditorChanged(e.Offset, e.InsertedText.Length - e.DeletedText.Length);
            editor.SelectionChanged += (sender, e) => OnEditorChanged(0, 0);
        }

        /// <summary>The markup of each overload; Info[SelectedIndex] is shown.</summary>
        public StringCollection Info { get; } = new StringCollection();

        public int SelectedIndex { get; set; }

        public object Context { get; set; }

        /// <summary>The caret must stay inside this range (it grows with typing), else the popup hides.</summary>
        public TextRange ValidTextRange
        {
            get { return validStart < 0 ? TextRange.Deleted : new TextRange(validStart, validEnd); }
            set { validStart = value.IsDeleted ? -1 : value.FirstOffset; validEnd = value.LastOffset; }
        }

        /// <summary>Typing this character outside nested brackets hides the popup.</summary>
        public char CloseDelimiterCharacter { get; set; }

        /// <summary>The number of top-level commas between the valid range's start and the caret, as of the last UpdateParameterIndex.</summary>
        public int ParameterIndex { get; private set; }

        public bool Visible => popup != null && popup.Visible;

        /// <summary>The popup's screen rectangle.</summary>
        public Rectangle Bounds => popup?.Bounds ?? Rectangle.Empty;

        public void UpdateParameterIndex()
        {
            int depth;
            ParameterIndex = validStart < 0 ? 0 : Scan(validStart, editor.Caret.Offset, out depth);
        }

        /// <summary>Shows Info[SelectedIndex] below the character at the offset.</summary>
        public void Show(int offset)
        {
            if (popup == null || popup.IsDisposed)
                popup = new IntelliPromptPopup(editor);
            popup.ShowAt(editor.OffsetToScreenPoint(offset), popup.SetText(CurrentText()));
        }

        public void Hide()
        {
            ValidTextRange = TextRange.Deleted;
            if (Visible)
                popup.Hide();
        }

        /// <summary>Sizes the popup to its current text, at a screen location.</summary>
        public void MeasureAndResize(Point location)
        {
            if (popup != null && !popup.IsDisposed)
                popup.Bounds = new Rectangle(location, popup.SetText(CurrentText()) + new Size(2, 2));
        }

        internal bool ProcessKey(Keys keyData)
        {
            if (!Visible || keyData != Keys.Escape)
                return false;
            Hide();
            return true;
        }

        private string CurrentText()
        {
            return Info.Count == 0 ? string.Empty : IntelliPrompt.MarkupToPlainText(Info[Math.Max(0, Math.Min(SelectedIndex, Info.Count - 1))]);
        }

        /// <summary>Hides when the caret leaves the range or the close delimiter is typed; tells the language when the parameter index changes.</summary>
        private void OnEditorChanged(int changeOffset, int delta)
        {
            if (!Visible || validStart < 0)
                return;
            string text = editor.Document.Text;
            int caret = editor.Caret.Offset, depth;
            if (changeOffset < validEnd)
                validEnd += delta;
            bool closed = false;
            if (delta > 0 && caret > validStart && caret <= text.Length && text[caret - 1] == CloseDelimiterCharacter)
            {
                Scan(validStart, caret - 1, out depth);
                closed = depth == 0;
            }
            if (closed || caret < validStart || caret >= validEnd || caret > text.Length)
            {
                Hide();
                return;
            }
            int oldIndex = ParameterIndex;
            UpdateParameterIndex();
            if (ParameterIndex != oldIndex)
                editor.Document.Language?.RaiseParameterIndexChanged(editor, EventArgs.Empty);
        }

        /// <summary>Counts the commas outside nested brackets and string or character literals; depth is the bracket depth at the end.</summary>
        private int Scan(int start, int end, out int depth)
        {
            string text = editor.Document.Text;
            int commas = 0;
            char quote = '\0';
            depth = 0;
            for (int i = Math.Max(0, start); i < Math.Min(end, text.Length); i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == '\\')
                        i++;
                    else if (c == quote || c == '\n')
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                    quote = c;
                else if (c == '(' || c == '[' || c == '{')
                    depth++;
                else if ((c == ')' || c == ']' || c == '}') && depth > 0)
                    depth--;
                else if (c == ',' && depth == 0)
                    commas++;
            }
            return commas;
        }
    }

    public class IntelliPromptQuickInfo
    {
        private readonly SyntaxEditor editor;
        private IntelliPromptPopup popup;

        internal IntelliPromptQuickInfo(SyntaxEditor editor)
        {
            this.editor = editor;
            editor.DocumentTextChanged += (sender, e) => Hide();
            editor.SelectionChanged += (sender, e) => Hide();
        }

        /// <summary>Shows the markup as a tooltip below the character at the offset, until the caret moves, the text changes or Esc.</summary>
        public void Show(int offset, string markup)
        {
            if (popup == null || popup.IsDisposed)
                popup = new IntelliPromptPopup(editor);
            popup.ShowAt(editor.OffsetToScreenPoint(offset), popup.SetText(IntelliPrompt.MarkupToPlainText(markup)));
        }

        internal bool ProcessKey(Keys keyData)
        {
            if (keyData != Keys.Escape || popup == null || !popup.Visible)
                return false;
            Hide();
            return true;
        }

        private void Hide()
        {
            if (popup != null && popup.Visible)
                popup.Hide();
        }
    }
}
