// Stand-in for Actipro SyntaxEditor 4: the document (text with "\n" line ends, undo/redo, lines, tokens, indicators, outlining, parse data).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
    public class Document
    {
        private string text = string.Empty;
        private List<int> lineStarts;
        private bool modified;
        private SyntaxLanguage language;

        public Document()
        {
            UndoRedo = new UndoRedo(this);
            Lines = new DocumentLineCollection(this);
            Outlining = new DocumentOutlining(this);
            SpanIndicatorLayers = new SpanIndicatorLayerCollection(this);
            LineIndicators = new LineIndicatorCollection(this, -1);
            Language = null;
        }

        /// <summary>The editors that show this document.</summary>
        internal List<SyntaxEditor> Editors { get; } = new List<SyntaxEditor>();

        internal List<BookmarkLineIndicator> LineIndicatorList { get; } = new List<BookmarkLineIndicator>();

        public string Filename { get; set; }

        /// <summary>Kept for the caller; the plain margin does not mark changed lines.</summary>
        public bool LineModificationMarkingEnabled { get; set; }

        public DocumentOutlining Outlining { get; }

        /// <summary>The language that lexes and parses the text (plain text when set to null).</summary>
        public SyntaxLanguage Language
        {
            get { return language; }
            set
            {
                if (language != null)
                    language.Updated -= OnLanguageUpdated;
                language = value ?? new PlainTextLanguage();
                language.Updated += OnLanguageUpdated;
                SemanticParseData = null;
                Tokens = language.Lex(this);
                foreach (SyntaxEditor editor in Editors.ToArray())
                    editor.OnLanguageChanged();
                language.PerformSemanticParse(this, new TextRange(0, text.Length), SemanticParseFlags.None);
            }
        }

        /// <summary>Data the language works with (a project resolver, a schema resolver, ...).</summary>
        public object LanguageData { get; set; }

        public ISemanticParseData SemanticParseData { get; internal set; }

        public TokenCollection Tokens { get; internal set; }

        public bool Modified
        {
            get { return modified; }
            set
            {
                if (modified == value)
                    return;
                modified = value;
                foreach (SyntaxEditor editor in Editors.ToArray())
                    editor.RaiseDocumentModifiedChanged();
            }
        }

        /// <summary>Setting the text is one undoable edit.</summary>
        public string Text
        {
            get { return text; }
            set { ReplaceText(0, text.Length, value); }
        }

        /// <summary>Mono's text box draws each tab eight spaces wide (not on to a tab stop).</summary>
        public int TabSize => 8;

        public Guid Guid { get; } = Guid.NewGuid();

        public UndoRedo UndoRedo { get; }

        public DocumentLineCollection Lines { get; }

        public SpanIndicatorLayerCollection SpanIndicatorLayers { get; }

        public LineIndicatorCollection LineIndicators { get; }

        /// <summary>Replaces the text with the file's, as the start of a new undo history.</summary>
        public void LoadFile(string path)
        {
            string fileText = File.ReadAllText(path);
            UndoRedo.Suspended = true;
            try
            {
                ReplaceText(0, text.Length, fileText);
            }
            finally
            {
                UndoRedo.Suspended = false;
            }
            UndoRedo.Clear();
            Filename = path;
            Modified = false;
        }

        public void SaveFile(string path, LineTerminator lineTerminator) => File.WriteAllText(path, text.Replace("\n", Terminator(lineTerminator)));

        /// <summary>Writes the text as a plain HTML page, without its colours.</summary>
        public void SaveFileAsHtml(string path, HtmlExportType exportType, LineTerminator lineTerminator) =>
            File.WriteAllText(path, ("<html><head><meta charset=\"utf-8\"></head><body><pre>" + WebUtility.HtmlEncode(text) + "</pre></body></html>").Replace("\n", Terminator(lineTerminator)));

        public void SaveFileAsRtf(string path, Font font, LineTerminator lineTerminator)
        {
            var formats = new List<Tuple<Color, Color, FontStyle>>();
            File.WriteAllText(path, ToRtf(text, CharFormats(formats), formats, font, Terminator(lineTerminator)));
        }

        public TextStream GetTextStream(int offset) => new TextStream(this, offset);

        public TokenStream GetTokenStream(int tokenIndex) => new TokenStream(this, tokenIndex);

        public string GetSubstring(int offset, int length) => text.Substring(offset, length);

        public string GetTokenText(IToken token) => GetSubstring(token.StartOffset, Math.Min(token.Length, text.Length - token.StartOffset));

        public DocumentPosition OffsetToPosition(int offset)
        {
            int line = Lines.IndexOf(offset);
            return new DocumentPosition(line, offset - Lines[line].StartOffset);
        }

        public TextStatistics GetTextStatistics() => new TextStatistics(text);

        /// <summary>One undoable edit: updates the editors, raises the change events, relexes and reparses.</summary>
        internal void ReplaceText(int offset, int length, string newText) => ReplaceText(offset, length, newText, null);

        /// <param name="origin">The editor whose text box already shows the change, or null.</param>
        internal void ReplaceText(int offset, int length, string newText, SyntaxEditor origin)
        {
            offset = Math.Max(0, Math.Min(offset, text.Length));
            length = Math.Max(0, Math.Min(length, text.Length - offset));
            newText = Normalize(newText);
            string deleted = text.Substring(offset, length);
            if (deleted == newText)
                return;
            text = text.Substring(0, offset) + newText + text.Substring(offset + length);
            lineStarts = null;
            foreach (SpanIndicator indicator in SpanIndicatorLayers.SelectMany(l => l))
                indicator.TextRange = new TextRange(Shift(indicator.TextRange.StartOffset, offset, length, newText.Length), Shift(indicator.TextRange.EndOffset, offset, length, newText.Length));
            UndoRedo.Record(offset, deleted, newText);
            // This stub lexes the whole text again after every edit, unlike the library, which
            // relexes incrementally from the changed range.
            Tokens = language.Lex(this);
            var e = new DocumentModificationEventArgs(offset, deleted, newText);
            foreach (SyntaxEditor editor in Editors.ToArray())
                editor.OnDocumentChanged(e, editor == origin);
            Modified = true;
            language.PerformSemanticParse(this, new TextRange(0, text.Length), SemanticParseFlags.None);
        }

        /// <summary>The text with "\n" line ends.</summary>
        internal static string Normalize(string text) => (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');

        private static int Shift(int position, int offset, int deleted, int inserted) =>
            position <= offset ? position : position >= offset + deleted ? position - deleted + inserted : offset;

        /// <summary>Raises UserInterfaceUpdate on each editor showing the document.</summary>
        internal void OnSemanticParseDataChanged()
        {
            foreach (SyntaxEditor editor in Editors.ToArray())
                editor.RaiseUserInterfaceUpdate();
        }

        internal void OnIndicatorChanged(bool added)
        {
            foreach (SyntaxEditor editor in Editors.ToArray())
                editor.OnIndicatorChanged(added);
        }

        internal void OnUndoRedoStateChanged(bool enabledStatesChanged)
        {
            var e = new UndoRedoStateChangedEventArgs(enabledStatesChanged);
            foreach (SyntaxEditor editor in Editors.ToArray())
                editor.RaiseUndoRedoStateChanged(e);
        }

        private void OnLanguageUpdated(object sender, EventArgs e)
        {
            foreach (SyntaxEditor editor in Editors.ToArray())
                editor.Render(true);
        }

        internal List<int> LineStarts
        {
            get
            {
                if (lineStarts == null)
                {
                    lineStarts = new List<int> { 0 };
                    for (int i = text.IndexOf('\n'); i >= 0; i = text.IndexOf('\n', i + 1))
                        lineStarts.Add(i + 1);
                }
                return lineStarts;
            }
        }

        /// <summary>Calls <paramref name="run"/> for each stretch of text with its highlighting style (null: the editor's colours).</summary>
        private void ForEachRun(Action<int, int, HighlightingStyle> run)
        {
            int position = 0;
            foreach (IToken token in Tokens)
            {
                int end = Math.Min(token.EndOffset, text.Length);
                if (end <= position)
                    continue;
                if (token.StartOffset > position)
                    run(position, token.StartOffset, null);
                run(Math.Max(position, token.StartOffset), end, (token.Language ?? language).GetHighlightingStyle(token));
                position = end;
            }
            if (position < text.Length)
                run(position, text.Length, null);
        }

        /// <summary>The format of each character by the highlighting styles, as an index into <paramref name="formats"/> (fore colour, back colour, font style).</summary>
        internal int[] CharFormats(List<Tuple<Color, Color, FontStyle>> formats)
        {
            var result = new int[text.Length];
            ForEachRun((start, end, style) =>
            {
                int format = FormatIndex(formats, style?.ForeColor ?? Color.Empty, style?.BackColor ?? Color.Empty, style == null ? FontStyle.Regular
                    : (style.Bold == DefaultableBoolean.True ? FontStyle.Bold : 0) | (style.Italic == DefaultableBoolean.True ? FontStyle.Italic : 0)
                    | (style.UnderlineStyle != HighlightingStyleLineStyle.None ? FontStyle.Underline : 0));
                for (int i = start; i < end; i++)
                    result[i] = format;
            });
            return result;
        }

        internal static int FormatIndex(List<Tuple<Color, Color, FontStyle>> formats, Color foreColor, Color backColor, FontStyle fontStyle)
        {
            var format = Tuple.Create(foreColor, backColor, fontStyle);
            int index = formats.IndexOf(format);
            if (index < 0)
                formats.Add(format);
            return index < 0 ? formats.Count - 1 : index;
        }

        /// <summary>The text as RTF in the font with the characters' formats (a run of spaces keeps the format before it when only its colour or weight differs).</summary>
        internal static string ToRtf(string text, int[] charFormats, List<Tuple<Color, Color, FontStyle>> formats, Font font, string lineBreak)
        {
            var colors = new List<Color>();
            Func<Color, int> colorIndex = color =>
            {
                if (color.IsEmpty)
                    return 0;
                int index = colors.IndexOf(color);
                if (index < 0)
                    colors.Add(color);
                return (index < 0 ? colors.Count - 1 : index) + 1;
            };
            var body = new StringBuilder();
            string size = @"\plain\f0\fs" + (int)Math.Round(font.SizeInPoints * 2);
            int current = -1;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                Tuple<Color, Color, FontStyle> format = formats[charFormats[i]];
                bool plainSpace = (c == ' ' || c == '\n') && format.Item2.IsEmpty && (format.Item3 & FontStyle.Underline) == 0;
                if (charFormats[i] != current && !(plainSpace && current >= 0 && formats[current].Item2.IsEmpty && (formats[current].Item3 & FontStyle.Underline) == 0))
                {
                    current = charFormats[i];
                    body.Append(size).Append(@"\cf").Append(colorIndex(format.Item1)).Append(@"\highlight").Append(colorIndex(format.Item2))
                        .Append((format.Item3 & FontStyle.Bold) != 0 ? @"\b" : string.Empty).Append((format.Item3 & FontStyle.Italic) != 0 ? @"\i" : string.Empty)
                        .Append((format.Item3 & FontStyle.Underline) != 0 ? @"\ul " : " ");
                }
                if (c == '\\' || c == '{' || c == '}')
                    body.Append('\\').Append(c);
                else if (c == '\n')
                    body.Append(@"\par").Append(lineBreak);
                else if (c == '\t')
                    body.Append(@"\tab ");
                else if (c > 127)
                    body.Append(@"\u").Append((short)c).Append('?');
                else
                    body.Append(c);
            }
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fmodern " + font.Name + @";}}{\colortbl ;");
            foreach (Color color in colors)
                rtf.Append(@"\red").Append(color.R).Append(@"\green").Append(color.G).Append(@"\blue").Append(color.B).Append(';');
            return rtf.Append('}').Append(size).Append(' ').Append(body).Append('}').ToString();
        }

        private static string Terminator(LineTerminator lineTerminator) => lineTerminator == LineTerminator.CarriageReturnLineFeed ? "\r\n" : "\n";

        /// <summary>The language of a document that has none: the whole text is one token.</summary>
        private sealed class PlainTextLanguage : SyntaxLanguage
        {
            public PlainTextLanguage() : base("PlainText") { }
        }
    }

    public class DocumentLine
    {
        private readonly Document document;
        private readonly int index;

        internal DocumentLine(Document document, int index, int startOffset, int endOffset)
        {
            this.document = document;
            this.index = index;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; }

        /// <summary>The offset of the line end (before its "\n").</summary>
        public int EndOffset { get; }

        public SpanIndicatorCollection SpanIndicators => new SpanIndicatorCollection(document, StartOffset, EndOffset);

        public LineIndicatorCollection LineIndicators => new LineIndicatorCollection(document, index);
    }

    public class DocumentLineCollection
    {
        private readonly Document document;

        internal DocumentLineCollection(Document document)
        {
            this.document = document;
        }

        public int Count => document.LineStarts.Count;

        public DocumentLine this[int index]
        {
            get
            {
                List<int> starts = document.LineStarts;
                int end = index + 1 < starts.Count ? starts[index + 1] - 1 : document.Text.Length;
                return new DocumentLine(document, index, starts[index], end);
            }
        }

        /// <summary>The index of the line that holds the offset.</summary>
        public int IndexOf(int offset)
        {
            int index = document.LineStarts.BinarySearch(offset);
            return index >= 0 ? index : ~index - 1;
        }
    }

    public class UndoRedo
    {
        private readonly Document document;
        private readonly Stack<Edit> undo = new Stack<Edit>();
        private readonly Stack<Edit> redo = new Stack<Edit>();
        private bool applying;

        internal UndoRedo(Document document)
        {
            this.document = document;
        }

        public bool CanUndo => undo.Count > 0;

        public bool CanRedo => redo.Count > 0;

        /// <summary>True while edits are made that start a new history (LoadFile).</summary>
        internal bool Suspended { get; set; }

        public void Undo() => Step(undo, redo, true);

        public void Redo() => Step(redo, undo, false);

        private void Step(Stack<Edit> from, Stack<Edit> to, bool backward)
        {
            if (from.Count == 0)
                return;
            bool couldUndo = CanUndo, couldRedo = CanRedo;
            Edit edit = from.Pop();
            applying = true;
            try
            {
                if (backward)
                    document.ReplaceText(edit.Offset, edit.Inserted.Length, edit.Deleted);
                else
                    document.ReplaceText(edit.Offset, edit.Deleted.Length, edit.Inserted);
            }
            finally
            {
                applying = false;
            }
            to.Push(edit);
            document.OnUndoRedoStateChanged(couldUndo != CanUndo || couldRedo != CanRedo);
        }

        internal void Record(int offset, string deleted, string inserted)
        {
            if (applying || Suspended)
                return;
            bool couldUndo = CanUndo, couldRedo = CanRedo;
            undo.Push(new Edit { Offset = offset, Deleted = deleted, Inserted = inserted });
            redo.Clear();
            document.OnUndoRedoStateChanged(couldUndo != CanUndo || couldRedo != CanRedo);
        }

        internal void Clear()
        {
            bool couldUndo = CanUndo, couldRedo = CanRedo;
            undo.Clear();
            redo.Clear();
            document.OnUndoRedoStateChanged(couldUndo != CanUndo || couldRedo != CanRedo);
        }

        private struct Edit
        {
            public int Offset;
            public string Deleted;
            public string Inserted;
        }
    }
}
