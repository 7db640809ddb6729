// Stand-in for Actipro SyntaxEditor 4: the editor's view (selection, caret, incremental search and the edit commands).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class Caret
    {
        private readonly SyntaxEditor editor;

        internal Caret(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>The caret's offset (the end of the selection); setting it clears the selection.</summary>
        public int Offset
        {
            get { return editor.SelectionEnd; }
            set { editor.SetSelection(value, value); }
        }

        public DocumentPosition DocumentPosition => editor.Document.OffsetToPosition(Offset);
    }

    public class Selection
    {
        private readonly SyntaxEditor editor;

        internal Selection(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public int StartOffset
        {
            get { return editor.SelectionStart; }
            set { editor.SetSelection(value, EndOffset); }
        }

        /// <summary>
        /// Read-only in this stub, so the selection's end moves only through the caret or
        /// SelectRange, unlike the library's Selection, which also lets EndOffset be set on its
        /// own.
        /// </summary>
        public int EndOffset => editor.SelectionEnd;

        public int FirstOffset => Math.Min(StartOffset, EndOffset);

        public int LastOffset => Math.Max(StartOffset, EndOffset);

        public int Length => LastOffset - FirstOffset;

        public TextRange TextRange => new TextRange(StartOffset, EndOffset);

        public void SelectAll() => editor.SetSelection(0, editor.Document.Text.Length);

        public void SelectRange(TextRange textRange) => editor.SetSelection(textRange.StartOffset, textRange.EndOffset);
    }

    public class EditorViewFindReplace
    {
        internal EditorViewFindReplace(SyntaxEditor editor)
        {
            IncrementalSearch = new IncrementalSearcher(editor);
        }

        public IncrementalSearcher IncrementalSearch { get; }
    }

    /// <summary>Plain stand-in: there is no incremental search mode, so nothing is typed into a search and nothing is found.</summary>
    public class IncrementalSearcher
    {
        private readonly SyntaxEditor editor;

        internal IncrementalSearcher(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        public string FindText => string.Empty;

        public bool SearchUp { get; private set; }

        /// <summary>Raises IncrementalSearch with no results.</summary>
        public void PerformSearch(bool reverse)
        {
            // Only the direction is kept: unlike the library's searcher, which moves to and
            // selects the next match of the text typed so far, this leaves the caret and the
            // selection where they are.
            SearchUp = reverse;
            editor.RaiseIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Search, new TextRange[0]));
        }
    }

    public class EditorView
    {
        private readonly SyntaxEditor editor;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            Selection = new Selection(editor);
            FindReplace = new EditorViewFindReplace(editor);
        }

        private Document Document => editor.Document;

        private string SelectedText => Document.GetSubstring(Selection.FirstOffset, Selection.Length);

        private int CaretOffset => editor.Caret.Offset;

        public Selection Selection { get; }

        public EditorViewFindReplace FindReplace { get; }

        public DocumentLine CurrentDocumentLine => Document.Lines[Document.Lines.IndexOf(CaretOffset)];

        public SyntaxLanguage GetCurrentLanguageForContext() => GetCurrentToken()?.Language ?? Document.Language;

        public IToken GetCurrentToken() => Document.Tokens.GetTokenAtOffset(CaretOffset);

        /// <summary>The offset of the character at a point in the editor's client coordinates.</summary>
        public int LocationToOffset(Point location, LocationToPositionAlgorithm algorithm) => editor.LocationToOffset(location);

        public TextStatistics GetTextStatisticsForSelectedText() => new TextStatistics(SelectedText);

        #region Clipboard

        public void CopyToClipboard()
        {
            if (Selection.Length > 0)
                Clipboard.SetText(SelectedText);
        }

        public void CopyAndAppendToClipboard()
        {
            if (Selection.Length > 0)
                Clipboard.SetText(Clipboard.GetText() + SelectedText);
        }

        public void CutToClipboard()
        {
            if (Selection.Length == 0)
                return;
            CopyToClipboard();
            ReplaceSelection(string.Empty, false);
        }

        public void CutAndAppendToClipboard()
        {
            CopyAndAppendToClipboard();
            ReplaceSelection(string.Empty, false);
        }

        /// <summary>Raises PasteDragDrop, then inserts the text the handler left.</summary>
        public void PasteFromClipboard() => editor.InsertData(PasteDragDropSource.Paste, Clipboard.GetDataObject(), null);

        #endregion

        #region Edits

        /// <summary>Deletes the selection, or the character after the caret.</summary>
        public void Delete()
        {
            if (Selection.Length > 0)
                ReplaceSelection(string.Empty, false);
            else if (CaretOffset < Document.Text.Length)
                Replace(CaretOffset, 1, string.Empty, false);
        }

        public void InsertFile(string path) => ReplaceSelection(File.ReadAllText(path), false);

        /// <summary>Deletes the caret's line with its line end.</summary>
        public void DeleteLine() => Replace(CurrentDocumentLine.StartOffset, CurrentDocumentLine.EndOffset + 1 - CurrentDocumentLine.StartOffset, string.Empty, false);

        public void DuplicateLine()
        {
            DocumentLine line = CurrentDocumentLine;
            Document.ReplaceText(line.EndOffset, 0, "\n" + Document.GetSubstring(line.StartOffset, line.EndOffset - line.StartOffset));
        }

        /// <summary>Deletes the spaces and tabs in the selection.</summary>
        public void DeleteHorizontalWhitespace() => ReplaceSelection(Regex.Replace(SelectedText, "[ \t]", string.Empty), true);

        /// <summary>Normal capitalizes each word of the selection.</summary>
        public void ChangeCharacterCasing(CharacterCasing casing) =>
            ReplaceSelection(casing == CharacterCasing.Upper ? SelectedText.ToUpper() : casing == CharacterCasing.Lower ? SelectedText.ToLower() : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(SelectedText.ToLower()), true);

        public void ToggleCharacterCasing() =>
            ReplaceSelection(new string(SelectedText.Select(c => char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c)).ToArray()), true);

        /// <summary>Swaps the characters before and after the caret.</summary>
        public void TransposeCharacters() => Transpose("(.)()(.)", Math.Max(0, CaretOffset - 1));

        /// <summary>Swaps the caret's line with the next one.</summary>
        public void TransposeLines() => Transpose(@"(.*)(\n)(.*)", CurrentDocumentLine.StartOffset);

        /// <summary>Swaps the word at the caret with the next word.</summary>
        public void TransposeWords() => Transpose(@"(\w+)(\W+)(\w+)", Regex.Match(Document.GetSubstring(0, CaretOffset), @"\w*\z").Index);

        /// <summary>Swaps the first and third groups of the pattern where it matches at <paramref name="start"/>.</summary>
        private void Transpose(string pattern, int start)
        {
            Match match = new Regex(@"\G" + pattern).Match(Document.Text, start);
            if (match.Success)
                Replace(start, match.Length, match.Result("$3$2$1"), false);
        }

        #endregion

        #region Line commands

        public void Indent() => EditLines(line => "\t" + line);

        public void Outdent() => EditLines(line => Regex.Replace(line, "^(\t| {1," + Document.TabSize + "})", string.Empty));

        public void CommentLines() => EditLines(line => CommentDelimiter + line);

        public void UncommentLines() => EditLines(line => Regex.Replace(line, @"^(\s*)" + Regex.Escape(CommentDelimiter), "$1"));

        public void ConvertSpacesToTabs() => EditLines(line => line.Replace(Spaces, "\t"));

        public void ConvertTabsToSpaces() => EditLines(line => line.Replace("\t", Spaces));

        public void TabifySelectedLines() => EditLines(line => Regex.Replace(line, "^[ \t]+", m => m.Value.Replace(Spaces, "\t")));

        public void UntabifySelectedLines() => EditLines(line => Regex.Replace(line, "^[ \t]+", m => m.Value.Replace("\t", Spaces)));

        public void TrimTrailingWhitespace() => EditLines(line => line.TrimEnd(' ', '\t'));

        public void DeleteBlankLines() => EditBlock(lines => lines.Where(line => line.Trim().Length > 0));

        private string CommentDelimiter => (Document.Language as MergableSyntaxLanguage)?.LineCommentDelimiter ?? "//";

        private string Spaces => new string(' ', Document.TabSize);

        private void EditLines(Func<string, string> edit) => EditBlock(lines => lines.Select(edit));

        /// <summary>Replaces the lines that the selection touches (the caret's line when none) in one edit and selects them.</summary>
        private void EditBlock(Func<string[], IEnumerable<string>> edit)
        {
            DocumentLineCollection lines = Document.Lines;
            int first = lines.IndexOf(Selection.FirstOffset), last = lines.IndexOf(Selection.Length > 0 ? Selection.LastOffset - 1 : Selection.LastOffset);
            int start = lines[first].StartOffset, end = lines[Math.Max(first, last)].EndOffset;
            string block = Document.GetSubstring(start, end - start);
            string result = string.Join("\n", edit(block.Split('\n')));
            if (result != block)
                Replace(start, end - start, result, true);
        }

        #endregion

        #region Bookmarks and outlining

        public void GotoNextLineIndicator(string key) => GotoLineIndicator(key, 1);

        public void GotoPreviousLineIndicator(string key) => GotoLineIndicator(key, -1);

        private void GotoLineIndicator(string key, int direction)
        {
            int current = Document.Lines.IndexOf(CaretOffset), count = Document.Lines.Count;
            var lines = Document.LineIndicators.Where(i => i.Name == key && i.CanNavigateTo && i.LineIndex < count).Select(i => i.LineIndex).ToList();
            if (lines.Count == 0)
                return;
            int target = lines.OrderBy(line => ((line - current) * direction + count - 1) % count).First();
            editor.Caret.Offset = Document.Lines[target].StartOffset;
        }

        /// <summary>Adds a top-level outlining node over the selection; null when nothing is selected.</summary>
        public OutliningNode CreateOutliningNodeFromSelection(object parseData) =>
            Selection.Length == 0 ? null : Document.Outlining.RootNode.AddChild(Selection.FirstOffset, Selection.LastOffset);

        #endregion

        private void ReplaceSelection(string text, bool select) => Replace(Selection.FirstOffset, Selection.Length, text, select);

        private void Replace(int offset, int length, string text, bool select)
        {
            text = Document.Normalize(text);
            Document.ReplaceText(offset, length, text);
            editor.SetSelection(select ? offset : offset + text.Length, offset + text.Length);
        }
    }
}
