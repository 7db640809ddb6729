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

    public class IncrementalSearcher
    {
        private readonly SyntaxEditor editor;

        internal IncrementalSearcher(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>The text searched for: the selection when a search starts with one, else the last text searched.</summary>
        public string FindText { get; private set; } = string.Empty;

        public bool SearchUp { get; private set; }

        /// <summary>Selects the next match of <see cref="FindText"/> after the selection (before it when <paramref name="reverse"/>) and raises IncrementalSearch.</summary>
        public void PerformSearch(bool reverse)
        {
            Selection selection = editor.SelectedView.Selection;
            string text = editor.Document.Text;
            SearchUp = reverse;
            if (selection.Length > 0)
                FindText = text.Substring(selection.FirstOffset, selection.Length);
            var results = new List<TextRange>();
            if (FindText.Length > 0)
            {
                int index = reverse ? text.LastIndexOf(FindText, Math.Max(0, selection.FirstOffset - 1), StringComparison.Ordinal)
                    : text.IndexOf(FindText, selection.LastOffset, StringComparison.Ordinal);
                if (index >= 0 && (!reverse || index < selection.FirstOffset))
                {
                    results.Add(new TextRange(index, index + FindText.Length));
                    selection.SelectRange(results[0]);
                }
            }
            editor.RaiseIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Search, results));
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
            if (Selection.Length == 0)
                return;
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

        public void DeleteLine()
        {
            DocumentLine line = CurrentDocumentLine;
            int start = line.StartOffset, end = Math.Min(line.EndOffset + 1, Document.Text.Length);
            if (end == line.EndOffset && start > 0)
                start--;
            Replace(start, end - start, string.Empty, false);
        }

        public void DuplicateLine()
        {
            DocumentLine line = CurrentDocumentLine;
            Document.ReplaceText(line.EndOffset, 0, "\n" + Document.GetSubstring(line.StartOffset, line.EndOffset - line.StartOffset));
        }

        public void DeleteHorizontalWhitespace()
        {
            if (Selection.Length > 0)
            {
                ReplaceSelection(Regex.Replace(SelectedText, "[ \t]", string.Empty), true);
                return;
            }
            string text = Document.Text;
            int start = CaretOffset, end = CaretOffset;
            while (start > 0 && (text[start - 1] == ' ' || text[start - 1] == '\t'))
                start--;
            while (end < text.Length && (text[end] == ' ' || text[end] == '\t'))
                end++;
            Replace(start, end - start, string.Empty, false);
        }

        public void ChangeCharacterCasing(CharacterCasing casing)
        {
            TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo;
            ReplaceSelection(casing == CharacterCasing.Upper ? SelectedText.ToUpper() : casing == CharacterCasing.Lower ? SelectedText.ToLower() : textInfo.ToTitleCase(SelectedText.ToLower()), true);
        }

        public void ToggleCharacterCasing() =>
            ReplaceSelection(new string(SelectedText.Select(c => char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c)).ToArray()), true);

        /// <summary>Swaps the characters before and after the caret.</summary>
        public void TransposeCharacters()
        {
            string text = Document.Text;
            int offset = Math.Min(CaretOffset, text.Length - 1);
            if (offset < 1)
                return;
            Replace(offset - 1, 2, text.Substring(offset, 1) + text.Substring(offset - 1, 1), false);
        }

        /// <summary>Swaps the caret's line with the next one.</summary>
        public void TransposeLines()
        {
            int index = Document.Lines.IndexOf(CaretOffset);
            if (index + 1 >= Document.Lines.Count)
                return;
            DocumentLine line = Document.Lines[index], next = Document.Lines[index + 1];
            string first = Document.GetSubstring(line.StartOffset, line.EndOffset - line.StartOffset), second = Document.GetSubstring(next.StartOffset, next.EndOffset - next.StartOffset);
            Replace(line.StartOffset, next.EndOffset - line.StartOffset, second + "\n" + first, false);
        }

        /// <summary>Swaps the word at the caret with the next word.</summary>
        public void TransposeWords()
        {
            string text = Document.Text;
            int start = CaretOffset;
            while (start > 0 && IsWordChar(text[start - 1]))
                start--;
            Match match = new Regex(@"\G(\w+)(\W+)(\w+)").Match(text, start);
            if (match.Success)
                Replace(start, match.Length, match.Groups[3].Value + match.Groups[2].Value + match.Groups[1].Value, false);
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        #endregion

        #region Line commands

        /// <summary>Indents the selected lines, or inserts a tab when nothing is selected.</summary>
        public void Indent()
        {
            if (Selection.Length == 0)
                ReplaceSelection("\t", false);
            else
                EditLines(line => "\t" + line);
        }

        public void Outdent() => EditLines(Outdented);

        public void CommentLines() => EditLines(line => CommentDelimiter + line);

        public void UncommentLines() => EditLines(line =>
        {
            int index = line.IndexOf(CommentDelimiter, StringComparison.Ordinal);
            return index >= 0 && line.Substring(0, index).Trim().Length == 0 ? line.Remove(index, CommentDelimiter.Length) : line;
        });

        public void ConvertSpacesToTabs() => EditLines(line => line.Replace(Spaces, "\t"));

        public void ConvertTabsToSpaces() => EditLines(line => line.Replace("\t", Spaces));

        public void TabifySelectedLines() => EditLines(line => Leading(line).Replace(Spaces, "\t") + line.TrimStart(' ', '\t'));

        public void UntabifySelectedLines() => EditLines(line => Leading(line).Replace("\t", Spaces) + line.TrimStart(' ', '\t'));

        public void TrimTrailingWhitespace() => EditLines(line => line.TrimEnd(' ', '\t'));

        public void DeleteBlankLines() => EditBlock(lines => lines.Where(line => line.Trim().Length > 0));

        private string CommentDelimiter => (Document.Language as MergableSyntaxLanguage)?.LineCommentDelimiter ?? "//";

        private string Spaces => new string(' ', Document.TabSize);

        private static string Leading(string line) => line.Substring(0, line.Length - line.TrimStart(' ', '\t').Length);

        private string Outdented(string line)
        {
            if (line.StartsWith("\t"))
                return line.Substring(1);
            int spaces = 0;
            while (spaces < Document.TabSize && spaces < line.Length && line[spaces] == ' ')
                spaces++;
            return line.Substring(spaces);
        }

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

        /// <summary>Adds an outlining node over the selection (inside the node that holds it); null when nothing is selected.</summary>
        public OutliningNode CreateOutliningNodeFromSelection(object parseData)
        {
            if (Selection.Length == 0)
                return null;
            OutliningNode root = Document.Outlining.RootNode;
            OutliningNode parent = root.FindNodeRecursive(Selection.FirstOffset);
            while (parent != null && parent.EndOffset < Selection.LastOffset)
                parent = parent.Parent;
            return (parent ?? root).AddChild(Selection.FirstOffset, Selection.LastOffset);
        }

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
