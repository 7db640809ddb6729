// Stand-in for Actipro SyntaxEditor 4: the editor control (plain view: a RichTextBox editing surface and a left margin with line numbers and indicator glyphs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class VisualStudio2005SyntaxEditorRenderer
    {
        public bool ResetAllPropertiesOnSystemColorChange { get; set; }
    }

    public partial class SyntaxEditor : UserControl
    {
        private const int GlyphWidth = 16;
        private readonly EditorTextBox textBox;
        private readonly IndicatorMargin margin;
        private readonly List<Tuple<Color, Color, FontStyle>> formats = new List<Tuple<Color, Color, FontStyle>>();
        private readonly Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
        private readonly ToolTip toolTip = new ToolTip();
        // Mono raises MouseHover once each time the mouse enters a control; this timer raises it each time the mouse rests.
        private readonly Timer hoverTimer = new Timer { Interval = SystemInformation.MouseHoverTime };
        private Document document;
        private int updating;
        private bool quickInfoChord;
        private char typedChar;
        private bool lineNumberMarginVisible;
        private Point mousePoint;
        private int[] shown;

        public SyntaxEditor()
        {
            BorderStyle = BorderStyle.Fixed3D;
            textBox = new EditorTextBox(this);
            margin = new IndicatorMargin(this);
            Controls.Add(textBox);
            Controls.Add(margin);
            Caret = new Caret(this);
            SelectedView = new EditorView(this);
            IntelliPrompt = new IntelliPrompt(this);
            Document = new Document();
            hoverTimer.Tick += (sender, e) =>
            {
                hoverTimer.Stop();
                OnTextBoxMouseHover();
            };
        }

        #region Events

        // Raised by this control.
        public event EventHandler DocumentModifiedChanged;
        public event IndicatorEventHandler DocumentIndicatorAdded;
        public event IndicatorEventHandler DocumentIndicatorRemoved;
        public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoaded;
        public event DocumentModificationEventHandler DocumentTextChanged;
        public event UndoRedoStateChangedEventHandler DocumentUndoRedoStateChanged;
        public event IncrementalSearchEventHandler IncrementalSearch;
        public event CancelEventHandler IntelliPromptMemberListClosing;
        public event EventHandler IntelliPromptMemberListSelectedItemChanged;
        public event EventHandler IntelliPromptSmartTagClicked;
        public event KeyTypedEventHandler KeyTyped;
        public event KeyTypingEventHandler KeyTyping;
        public event PasteDragDropEventHandler PasteDragDrop;
        public event SelectionEventHandler SelectionChanged;
        public event EventHandler UserInterfaceUpdate;
        public event EditorViewMouseEventHandler ViewMouseDown;
        public event EditorViewMouseEventHandler ViewMouseHover;

        // The plain view has no UI for these (splits, snippet fields, triggers, smart indent, overwrite mode, ...): never raised.
        public event AutoReplaceEventHandler AutoReplacePerformed;
        public event CodeSnippetEventHandler CodeSnippetActivating;
        public event CodeSnippetEventHandler CodeSnippetDeactivated;
        public event CodeSnippetFieldEventHandler CodeSnippetFieldActivated;
        public event CodeSnippetFieldEventHandler CodeSnippetFieldDeactivating;
        public event CodeSnippetFieldEventHandler CodeSnippetFieldModified;
        public event ContextMenuRequestEventHandler ContextMenuRequested;
        public event CutCopyDragEventHandler CutCopyDrag;
        public event IndicatorEventHandler DocumentIndicatorResized;
        public event EventHandler OverwriteModeChanged;
        public event EventHandler SelectedViewChanged;
        public event SmartIndentEventHandler SmartIndent;
        public event EditorViewMouseEventHandler TokenMouseEnter;
        public event EditorViewMouseEventHandler TokenMouseLeave;
        public event TriggerEventHandler TriggerActivated;
        public event SyntaxEditorSplitEventHandler ViewSplitAdded;
        public event SyntaxEditorSplitEventHandler ViewSplitMoved;
        public event SyntaxEditorSplitEventHandler ViewSplitRemoved;

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Document Document
        {
            get { return document; }
            set
            {
                if (value == document)
                    return;
                document?.Editors.Remove(this);
                document = value ?? new Document();
                document.Editors.Add(this);
                Render(true);
            }
        }

        /// <summary>The document's text.</summary>
        public override string Text
        {
            get { return document?.Text ?? string.Empty; }
            set { document.Text = value; }
        }

        public Caret Caret { get; }

        public EditorView SelectedView { get; }

        public IntelliPrompt IntelliPrompt { get; }

        public bool LineNumberMarginVisible
        {
            get { return lineNumberMarginVisible; }
            set
            {
                lineNumberMarginVisible = value;
                UpdateMarginWidth();
            }
        }

        /// <summary>Kept for the caller; the plain view does not draw it.</summary>
        public bool CurrentLineHighlightingVisible { get; set; }

        /// <summary>Kept for the caller; the plain view does not draw it.</summary>
        public bool BracketHighlightingVisible { get; set; }

        /// <summary>Always false: the plain view only inserts.</summary>
        public bool OverwriteMode => false;

        /// <summary>
        /// Only stored: nothing in this editor reads Renderer or its flag, so setting it changes no
        /// colours, unlike SyntaxEditor, whose renderer governs how the control is painted.
        /// </summary>
        public VisualStudio2005SyntaxEditorRenderer Renderer { get; set; }

        /// <summary>Kept for the caller; the plain view shows one pane.</summary>
        public SyntaxEditorSplitType SplitType { get; set; }

        /// <summary>
        /// Only stored, like HasVerticalSplit below: setting either adds no second pane and raises
        /// no ViewSplitAdded, whereas SyntaxEditor splits the view when one is set.
        /// </summary>
        public bool HasHorizontalSplit { get; set; }

        public bool HasVerticalSplit { get; set; }

        #endregion

        /// <summary>Redraws the margin (the plain view does not hide collapsed regions).</summary>
        public void RefreshOutlining() => margin.Invalidate();

        public void RefreshOutlining(TextRange textRange) => margin.Invalidate();

        #region Hooks for the document, the view and IntelliPrompt

        internal int SelectionStart => Math.Min(textBox.SelectionStart, document.Text.Length);

        internal int SelectionEnd => Math.Min(textBox.SelectionStart + textBox.SelectionLength, document.Text.Length);

        internal void SetSelection(int start, int end)
        {
            SelectText(start, end);
            RaiseSelectionChanged();
        }

        private void SelectText(int start, int end)
        {
            int length = document.Text.Length;
            start = Math.Max(0, Math.Min(start, length));
            end = Math.Max(0, Math.Min(end, length));
            updating++;
            try
            {
                textBox.Select(Math.Min(start, end), Math.Abs(end - start));
                textBox.ScrollToCaret();
            }
            finally
            {
                updating--;
            }
            margin.Invalidate();
        }

        /// <summary>The offset at a point in client coordinates.</summary>
        internal int LocationToOffset(Point location) =>
            Math.Min(textBox.GetCharIndexFromPosition(new Point(location.X - textBox.Left, location.Y - textBox.Top)), document.Text.Length);

        /// <summary>The screen point at the bottom left of the character at the offset.</summary>
        internal Point OffsetToScreenPoint(int offset)
        {
            Point point = textBox.GetPositionFromCharIndex(Math.Max(0, Math.Min(offset, textBox.TextLength)));
            return textBox.PointToScreen(new Point(point.X, point.Y + Font.Height));
        }

        internal void OnDocumentChanged(DocumentModificationEventArgs e, bool fromThisView)
        {
            bool whole = e.Offset == 0 && e.InsertedText.Length == document.Text.Length;
            if (!whole && shown != null)
            {
                var kept = new List<int>(shown);
                kept.RemoveRange(e.Offset, e.DeletedText.Length);
                kept.InsertRange(e.Offset, Enumerable.Repeat(-1, e.InsertedText.Length));
                shown = kept.ToArray();
                string text = document.Text;
                int lineEnd = text.IndexOf('\n', e.Offset + e.InsertedText.Length);
                for (int i = e.Offset == 0 ? 0 : text.LastIndexOf('\n', e.Offset - 1) + 1; i < (lineEnd < 0 ? text.Length : lineEnd); i++)
                    shown[i] = -1;
                if (!fromThisView)
                {
                    updating++;
                    textBox.Select(e.Offset, e.DeletedText.Length);
                    textBox.SelectedText = e.InsertedText;
                    updating--;
                }
            }
            Render(whole);
            if (!fromThisView)
                SelectText(whole ? 0 : e.Offset + e.InsertedText.Length, whole ? 0 : e.Offset + e.InsertedText.Length);
            DocumentTextChanged?.Invoke(this, e);
            RaiseSelectionChanged();
        }

        internal void OnLanguageChanged()
        {
            Render(false);
            DocumentSyntaxLanguageLoaded?.Invoke(this, new SyntaxLanguageEventArgs(document.Language));
        }

        internal void OnIndicatorChanged(bool added)
        {
            textBox.Invalidate();
            margin.Invalidate();
            (added ? DocumentIndicatorAdded : DocumentIndicatorRemoved)?.Invoke(this, new IndicatorEventArgs());
        }

        internal void RaiseDocumentModifiedChanged() => DocumentModifiedChanged?.Invoke(this, EventArgs.Empty);

        internal void RaiseUndoRedoStateChanged(UndoRedoStateChangedEventArgs e) => DocumentUndoRedoStateChanged?.Invoke(this, e);

        internal void RaiseUserInterfaceUpdate() => UserInterfaceUpdate?.Invoke(this, EventArgs.Empty);

        internal void RaiseIncrementalSearch(IncrementalSearchEventArgs e) => IncrementalSearch?.Invoke(this, e);

        internal void RaiseIntelliPromptMemberListClosing(CancelEventArgs e) => IntelliPromptMemberListClosing?.Invoke(this, e);

        internal void RaiseIntelliPromptMemberListSelectedItemChanged() => IntelliPromptMemberListSelectedItemChanged?.Invoke(this, EventArgs.Empty);

        internal void RaiseIntelliPromptSmartTagClicked() => IntelliPromptSmartTagClicked?.Invoke(this, EventArgs.Empty);

        /// <summary>Raises PasteDragDrop for pasted or dropped data, then inserts the text the handler left at the selection.</summary>
        internal void InsertData(PasteDragDropSource source, IDataObject data, DragEventArgs dragEventArgs)
        {
            data = data ?? new DataObject();
            string text = data.GetData(DataFormats.UnicodeText) as string ?? data.GetData(DataFormats.Text) as string;
            var e = new PasteDragDropEventArgs(source, data, text, dragEventArgs);
            PasteDragDrop?.Invoke(this, e);
            if (string.IsNullOrEmpty(e.Text))
                return;
            int start = SelectedView.Selection.FirstOffset;
            document.ReplaceText(start, SelectedView.Selection.Length, e.Text);
            Caret.Offset = start + Document.Normalize(e.Text).Length;
        }

        #endregion

        #region Drawing

        /// <summary>Colours the text box by the highlighting styles; recolours only what changed unless <paramref name="full"/> or much changed,
        /// then sets the whole text as RTF. Selection and scroll position are kept.</summary>
        internal void Render(bool full)
        {
            string text = document.Text;
            if (!textBox.IsHandleCreated)
            {
                // Mono drops formats set before the handle exists; the text box is coloured once it is created.
                updating++;
                textBox.Text = text;
                updating--;
                shown = null;
                return;
            }
            int[] wanted = document.CharFormats(formats);
            bool incremental = !full && shown != null && shown.Length == wanted.Length;
            int selectionStart = textBox.SelectionStart, selectionLength = textBox.SelectionLength;
            int top = textBox.GetCharIndexFromPosition(new Point(1, 1));
            updating++;
            try
            {
                // Mono draws each run of a line on to the next tab, past the run's end: the text up to a tab that follows other text
                // on its line is kept in one plain run (its text is set again when it changed).
                int plain = Document.FormatIndex(formats, Color.Empty, Color.Empty, FontStyle.Regular);
                for (int start = 0, end; start < text.Length; start = end + 1)
                {
                    end = text.IndexOf('\n', start);
                    end = end < 0 ? text.Length : end;
                    int tab = text.LastIndexOf('\t', Math.Max(start, end - 1), end - start);
                    if (tab < 0 || text.Substring(start, tab - start).Trim().Length == 0)
                        continue;
                    bool changed = false;
                    for (int i = start; i <= tab; i++)
                    {
                        changed |= incremental && shown[i] != plain;
                        wanted[i] = plain;
                    }
                    if (changed)
                    {
                        textBox.Select(start, tab + 1 - start);
                        textBox.SelectedText = text.Substring(start, tab + 1 - start);
                        for (int i = start; i <= tab; i++)
                            shown[i] = -1;
                    }
                }
                List<Tuple<int, int>> changes = incremental ? Changes(wanted) : null;
                if (changes == null || changes.Count > 300)
                {
                    textBox.Rtf = Document.ToRtf(text, wanted, formats, Font, "\n");
                    // Mono's RTF reader gives a one-character run the format of the run after it: such characters are formatted again.
                    shown = wanted.Select((f, i) => char.IsWhiteSpace(text[i]) || (i > 0 && wanted[i - 1] == f) || (i + 1 < wanted.Length && wanted[i + 1] == f) ? f : -1).ToArray();
                    changes = Changes(wanted);
                }
                foreach (Tuple<int, int> change in changes)
                {
                    Tuple<Color, Color, FontStyle> format = formats[wanted[change.Item1]];
                    textBox.Select(change.Item1, change.Item2 - change.Item1);
                    textBox.SelectionFont = StyledFont(format.Item3);
                    textBox.SelectionColor = format.Item1.IsEmpty ? textBox.ForeColor : format.Item1;
                    textBox.SelectionBackColor = format.Item2.IsEmpty ? textBox.BackColor : format.Item2;
                }
                if (changes.Count > 0)
                    textBox.DropEmptyRuns();
                shown = wanted;
                int textLength = textBox.TextLength;
                if (textBox.GetCharIndexFromPosition(new Point(1, 1)) != top)
                {
                    textBox.Select(textLength, 0);
                    textBox.ScrollToCaret();
                    textBox.Select(Math.Min(top, textLength), 0);
                    textBox.ScrollToCaret();
                }
                selectionStart = Math.Min(selectionStart, textLength);
                textBox.Select(selectionStart, Math.Min(selectionLength, textLength - selectionStart));
            }
            finally
            {
                updating--;
            }
            UpdateMarginWidth();
            margin.Invalidate();
            textBox.Invalidate();
        }

        /// <summary>The stretches [start, end) whose shown format differs from the wanted one, each of one wanted format.</summary>
        private List<Tuple<int, int>> Changes(int[] wanted)
        {
            var changes = new List<Tuple<int, int>>();
            for (int i = 0; i < wanted.Length;)
            {
                int end = i;
                while (end < wanted.Length && shown[end] != wanted[end] && wanted[end] == wanted[i])
                    end++;
                if (end > i)
                    changes.Add(Tuple.Create(i, end));
                i = Math.Max(end, i + 1);
            }
            return changes;
        }

        private Font StyledFont(FontStyle style)
        {
            Font font;
            if (!fonts.TryGetValue(style, out font))
                fonts[style] = font = new Font(Font, style);
            return font;
        }

        /// <summary>Tints the span indicators' text (Mono's RichTextBox draws no background colours).</summary>
        private void PaintSpanIndicators(Graphics g)
        {
            foreach (SpanIndicator indicator in document.SpanIndicatorLayers.SelectMany(l => l))
            {
                using (var brush = new SolidBrush(indicator.BackColor))
                {
                    for (int offset = indicator.TextRange.FirstOffset; offset < indicator.TextRange.LastOffset;)
                    {
                        DocumentLine line = document.Lines[document.Lines.IndexOf(offset)];
                        Point start = textBox.GetPositionFromCharIndex(offset), end = textBox.GetPositionFromCharIndex(Math.Min(line.EndOffset, indicator.TextRange.LastOffset));
                        g.FillRectangle(brush, start.X, start.Y, Math.Max(end.X - start.X, 4), Font.Height);
                        offset = line.EndOffset + 1;
                    }
                }
            }
        }

        private void UpdateMarginWidth()
        {
            int width = GlyphWidth + (lineNumberMarginVisible ? TextRenderer.MeasureText(document.Lines.Count.ToString(), Font).Width + 4 : 0);
            if (margin.Width != width)
                margin.Width = width;
        }

        private void PaintMargin(Graphics g)
        {
            DocumentLineCollection lines = document.Lines;
            var glyphs = document.SpanIndicatorLayers.SelectMany(l => l).Select(i => new KeyValuePair<int, Action<Graphics, Rectangle>>(lines.IndexOf(i.TextRange.FirstOffset), i.DrawGlyph))
                .ToLookup(p => p.Key, p => p.Value);
            int lineHeight = Font.Height;
            for (int i = lines.IndexOf(LocationToOffset(new Point(textBox.Left + 1, 1))); i < lines.Count; i++)
            {
                int y = textBox.GetPositionFromCharIndex(lines[i].StartOffset).Y;
                if (y > margin.Height)
                    break;
                foreach (Action<Graphics, Rectangle> draw in glyphs[i])
                    draw(g, new Rectangle(3, y + (lineHeight - 10) / 2, 10, 10));
                if (lineNumberMarginVisible)
                    TextRenderer.DrawText(g, (i + 1).ToString(), Font, new Rectangle(GlyphWidth, y, margin.Width - GlyphWidth - 2, lineHeight), Color.Teal, TextFormatFlags.Right);
            }
        }

        #endregion

        #region Input

        /// <summary>Handles a key before the text box does; true when it was used.</summary>
        private bool HandleKey(Keys keyData)
        {
            if (IntelliPrompt.ProcessKey(keyData))
                return true;
            Keys code = keyData & Keys.KeyCode;
            if (code == Keys.ControlKey || code == Keys.ShiftKey || code == Keys.Menu)
                return false;
            bool chord = quickInfoChord;
            quickInfoChord = false;
            SyntaxLanguage language = document.Language;
            switch (keyData)
            {
                case Keys.Control | Keys.Z:
                    document.UndoRedo.Undo();
                    break;
                case Keys.Control | Keys.Y:
                    document.UndoRedo.Redo();
                    break;
                case Keys.Control | Keys.X:
                case Keys.Shift | Keys.Delete:
                    SelectedView.CutToClipboard();
                    break;
                case Keys.Control | Keys.C:
                case Keys.Control | Keys.Insert:
                    SelectedView.CopyToClipboard();
                    break;
                case Keys.Control | Keys.V:
                case Keys.Shift | Keys.Insert:
                    SelectedView.PasteFromClipboard();
                    break;
                case Keys.Control | Keys.A:
                    SelectedView.Selection.SelectAll();
                    break;
                case Keys.Control | Keys.Space:
                    language.IntelliPromptCompleteWord(this);
                    break;
                case Keys.Control | Keys.J:
                    language.ShowIntelliPromptMemberList(this);
                    break;
                case Keys.Control | Keys.Shift | Keys.Space:
                    language.ShowIntelliPromptParameterInfo(this);
                    break;
                case Keys.Control | Keys.K:
                    quickInfoChord = true;
                    break;
                case Keys.Control | Keys.I:
                    if (chord)
                        language.ShowIntelliPromptQuickInfo(this);
                    break;
                default:
                    return false;
            }
            return true;
        }

        private void OnTextBoxKeyPress(KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar) && e.KeyChar != '\t' && e.KeyChar != '\r')
                return;
            KeyTyping?.Invoke(this, new KeyTypingEventArgs(e.KeyChar));
            typedChar = e.KeyChar;
        }

        /// <summary>Hands a change typed in the text box to the document as one edit (the change ends at the caret).</summary>
        private void OnTextBoxTextChanged()
        {
            if (updating > 0)
                return;
            string now = textBox.Text, old = document.Text;
            bool hasReturns = now.IndexOf('\r') >= 0;
            now = Document.Normalize(now);
            int caret = Math.Min(textBox.SelectionStart, now.Length), common = Math.Min(now.Length, old.Length);
            int suffix = 0, prefix = 0;
            while (suffix < Math.Min(common, now.Length - caret) && now[now.Length - 1 - suffix] == old[old.Length - 1 - suffix])
                suffix++;
            while (prefix < common - suffix && now[prefix] == old[prefix])
                prefix++;
            document.ReplaceText(prefix, old.Length - prefix - suffix, now.Substring(prefix, now.Length - prefix - suffix), hasReturns ? null : this);
            char typed = typedChar == '\r' ? '\n' : typedChar;
            caret = Caret.Offset;
            if (typed != '\0' && caret > 0 && document.Text[caret - 1] == typed)
            {
                var args = new KeyTypedEventArgs(typedChar);
                typedChar = '\0';
                KeyTyped?.Invoke(this, args);
                document.Language.RaiseKeyTyped(this, args);
            }
        }

        private void RaiseSelectionChanged()
        {
            int offset = Caret.Offset, column = 0;
            DocumentPosition position = document.OffsetToPosition(offset);
            for (int i = offset - position.Character; i < offset; i++)
                column += document.Text[i] == '\t' ? document.TabSize : 1;
            SelectionChanged?.Invoke(this, new SelectionEventArgs(new DocumentPosition(position.Line + 1, position.Character + 1), column + 1));
        }

        private IToken TokenAt(int offset)
        {
            IToken token = document.Tokens.GetTokenAtOffset(offset);
            return token == null || token.IsDocumentEnd ? null : token;
        }

        private EditorViewMouseEventArgs MouseArgs(MouseEventArgs e, SyntaxEditorHitTestTarget target, Control source)
        {
            int offset = LocationToOffset(new Point(e.X + source.Left, e.Y + source.Top));
            IToken token = target == SyntaxEditorHitTestTarget.TextArea ? TokenAt(offset) : null;
            return new EditorViewMouseEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X + source.Left, e.Y + source.Top, e.Delta),
                new SyntaxEditorHitTestResult(target, document.Lines.IndexOf(offset), token));
        }

        /// <summary>Raises ViewMouseHover for the token under the mouse, lets the language handle it, then shows the tooltip text set.</summary>
        private void OnTextBoxMouseHover()
        {
            Point point = textBox.PointToClient(Cursor.Position);
            EditorViewMouseEventArgs e = MouseArgs(new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0), SyntaxEditorHitTestTarget.TextArea, textBox);
            ViewMouseHover?.Invoke(this, e);
            (e.HitTestResult.Token?.Language ?? document.Language).RaiseViewMouseHover(this, e);
            if (!string.IsNullOrEmpty(e.ToolTipText))
                toolTip.Show(IntelliPrompt.MarkupToPlainText(e.ToolTipText), textBox, point.X, point.Y + Font.Height + 4, 5000);
        }

        private void OnTextBoxMouseMove(MouseEventArgs e)
        {
            if (e.Location == mousePoint)
                return;
            mousePoint = e.Location;
            toolTip.Hide(textBox);
            hoverTimer.Stop();
            hoverTimer.Start();
        }

        private void OnTextBoxDragDrop(DragEventArgs e)
        {
            Caret.Offset = LocationToOffset(PointToClient(new Point(e.X, e.Y)));
            InsertData(PasteDragDropSource.DragDrop, e.Data, e);
        }

        #endregion

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            fonts.Clear();
            Render(true);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = textBox.AllowDrop = value; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            textBox.Focus();
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            margin.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                document.Editors.Remove(this);
                toolTip.Dispose();
                hoverTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>The editing surface: every edit it makes is handed to the document; undo and the clipboard keys go through the document.</summary>
        private sealed class EditorTextBox : RichTextBox
        {
            private readonly SyntaxEditor editor;

            // Mono measures a line whose font is in Line.kerning_fonts as a whole and then adds each tab again: text after a tab was
            // drawn (in a later run) and hit-tested a tab width too far right. With this table (for every text box in the process)
            // no font gets in, so lines are measured character by character.
            static EditorTextBox() => typeof(RichTextBox).Assembly.GetType("System.Windows.Forms.Line")?.GetField("kerning_fonts",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.SetValue(null, new NoKerningFonts());

            public EditorTextBox(SyntaxEditor editor)
            {
                this.editor = editor;
                Dock = DockStyle.Fill;
                BorderStyle = BorderStyle.None;
                WordWrap = false;
                AcceptsTab = true;
                HideSelection = false;
                DetectUrls = false;
                TextChanged += (sender, e) => editor.OnTextBoxTextChanged();
                SelectionChanged += (sender, e) =>
                {
                    if (editor.updating == 0 && TextLength == editor.document.Text.Length)
                        editor.RaiseSelectionChanged();
                    editor.margin.Invalidate();
                };
                KeyPress += (sender, e) => editor.OnTextBoxKeyPress(e);
                KeyDown += (sender, e) => editor.OnKeyDown(e);
                // Mono moves the focus on a click only while the form holds it; after a dialog it may not, and keys went nowhere.
                MouseDown += (sender, e) => Focus();
                MouseDown += (sender, e) => editor.ViewMouseDown?.Invoke(editor, editor.MouseArgs(e, SyntaxEditorHitTestTarget.TextArea, this));
                MouseLeave += (sender, e) => editor.hoverTimer.Stop();
                MouseMove += (sender, e) => editor.OnTextBoxMouseMove(e);
                VScroll += (sender, e) => editor.margin.Invalidate();
                DragEnter += (sender, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
                DragDrop += (sender, e) => editor.OnTextBoxDragDrop(e);
                HandleCreated += (sender, e) => BeginInvoke((MethodInvoker)(() =>
                {
                    if (!IsDisposed)
                        editor.Render(true);
                }));
            }

            /// <summary>Mono leaves an empty run wherever text is formatted again; one at a line's end put a click past that end after the
            /// line break, so the document's caret went to the next line while the drawn caret stayed. Mono's Line.Streamline drops them.</summary>
            internal void DropEmptyRuns()
            {
                const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
                object lines = typeof(TextBoxBase).GetField("document", flags)?.GetValue(this);
                if (lines == null)
                    return;
                int count = (int)lines.GetType().GetField("lines", flags).GetValue(lines);
                System.Reflection.MethodInfo getLine = lines.GetType().GetMethod("GetLine", flags);
                System.Reflection.MethodInfo streamline = getLine.ReturnType.GetMethod("Streamline", flags);
                for (int i = 1; i <= count; i++)
                    streamline.Invoke(getLine.Invoke(lines, new object[] { i }), new object[] { count });
            }

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => editor.HandleKey(keyData) || base.ProcessCmdKey(ref msg, keyData);

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
                if (m.Msg == 0x000F && editor.document.SpanIndicatorLayers.Any(l => l.Any()))
                {
                    using (Graphics g = CreateGraphics())
                        editor.PaintSpanIndicators(g);
                }
            }
        }

        private sealed class NoKerningFonts : System.Collections.Hashtable
        {
            public override void Add(object key, object value)
            {
            }
        }

        /// <summary>The left margin: indicator glyphs and line numbers; a click raises ViewMouseDown on the indicator margin.</summary>
        private sealed class IndicatorMargin : Control
        {
            private readonly SyntaxEditor editor;

            public IndicatorMargin(SyntaxEditor editor)
            {
                this.editor = editor;
                Dock = DockStyle.Left;
                Width = GlyphWidth;
                DoubleBuffered = true;
                SetStyle(ControlStyles.Selectable, false);
            }

            protected override void OnPaint(PaintEventArgs e) => editor.PaintMargin(e.Graphics);

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                editor.ViewMouseDown?.Invoke(editor, editor.MouseArgs(e, SyntaxEditorHitTestTarget.IndicatorMargin, this));
            }
        }
    }
}
