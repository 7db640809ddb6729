// Stand-in for Actipro SyntaxEditor 4: smart tags (a small button at the end of a text range) and code snippet activation (plain stand-in: snippet fields are not edited).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class SmartTag
    {
        public SmartTag(string key, Image image, string markupText)
        {
            Key = key;
            Image = image;
            MarkupText = markupText;
        }

        public string Key { get; }

        public Image Image { get; }

        /// <summary>Shown, without its tags, as the button's tooltip.</summary>
        public string MarkupText { get; }
    }

    public class IntelliPromptSmartTag
    {
        private readonly SyntaxEditor editor;
        private readonly List<Entry> entries = new List<Entry>();
        private readonly ToolTip toolTip = new ToolTip();
        private Entry active;
        private bool justAdded;

        internal IntelliPromptSmartTag(SyntaxEditor editor)
        {
            this.editor = editor;
            editor.DocumentTextChanged += (sender, e) => OnTextChanged(e.Offset, e.InsertedText.Length - e.DeletedText.Length);
            editor.SelectionChanged += (sender, e) => entries.ForEach(Place);
            editor.Disposed += (sender, e) => toolTip.Dispose();
        }

        /// <summary>When true, any change of the text removes the smart tags (not the change that a tag was added for, in the same event).</summary>
        public bool ClearOnDocumentModification { get; set; }

        /// <summary>When false, adding a smart tag removes the others.</summary>
        public bool MultipleSmartTagsEnabled { get; set; }

        /// <summary>The smart tag whose button was clicked last.</summary>
        public SmartTag ActiveSmartTag => active?.Tag;

        /// <summary>The screen rectangle of the active (else the last added) smart tag's button.</summary>
        public Rectangle Bounds
        {
            get
            {
                Entry entry = active ?? (entries.Count > 0 ? entries[entries.Count - 1] : null);
                return entry == null ? Rectangle.Empty : editor.RectangleToScreen(entry.Button.Bounds);
            }
        }

        /// <summary>Shows a button with the tag's image at the end of the range; a click raises the editor's IntelliPromptSmartTagClicked.</summary>
        public void Add(SmartTag smartTag, TextRange range)
        {
            if (!MultipleSmartTagsEnabled)
                Hide();
            Entry entry = new Entry { Tag = smartTag, Start = range.FirstOffset, End = range.LastOffset };
            entry.Button = new Button { Name = "smartTagButton", Size = new Size(22, 20), FlatStyle = FlatStyle.Flat, TabStop = false, BackColor = SystemColors.Info, AccessibleName = smartTag.Key };
            if (smartTag.Image != null)
                entry.Button.Image = new Bitmap(smartTag.Image, 16, 16);
            entry.Button.Click += (sender, e) => OnClick(entry);
            toolTip.SetToolTip(entry.Button, IntelliPrompt.MarkupToPlainText(smartTag.MarkupText));
            entries.Add(entry);
            editor.Controls.Add(entry.Button);
            entry.Button.BringToFront();
            Place(entry);
            justAdded = true;
            if (editor.IsHandleCreated)
                editor.BeginInvoke((MethodInvoker)(() => justAdded = false));
        }

        /// <summary>Removes the smart tags and their buttons.</summary>
        public void Hide()
        {
            foreach (Entry entry in entries)
            {
                editor.Controls.Remove(entry.Button);
                if (editor.IsHandleCreated)
                    editor.BeginInvoke((MethodInvoker)entry.Button.Dispose);
                else
                    entry.Button.Dispose();
            }
            entries.Clear();
        }

        private void OnClick(Entry entry)
        {
            active = entry;
            editor.RaiseIntelliPromptSmartTagClicked();
            if (!editor.ContainsFocus)
                editor.Focus();
        }

        /// <summary>Clears the tags when asked to; else moves each range with the text inserted or removed before its end.</summary>
        private void OnTextChanged(int change, int delta)
        {
            if (entries.Count == 0)
                return;
            if (ClearOnDocumentModification && !justAdded)
            {
                Hide();
                return;
            }
            if (!editor.IsHandleCreated)
                justAdded = false;
            foreach (Entry entry in entries)
            {
                if (change < entry.Start)
                    entry.Start = Math.Max(0, entry.Start + delta);
                if (change <= entry.End)
                    entry.End = Math.Max(entry.Start, entry.End + delta);
                Place(entry);
            }
        }

        private void Place(Entry entry)
        {
            entry.Button.Location = editor.PointToClient(editor.OffsetToScreenPoint(Math.Min(entry.End, editor.Document.Text.Length)));
        }

        private class Entry
        {
            public SmartTag Tag;
            public int Start, End;
            public Button Button;
        }
    }

    public class IntelliPromptCodeSnippets
    {
        private readonly SyntaxEditor editor;

        internal IntelliPromptCodeSnippets(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>Inserts the snippet's code at the caret, without its $selected$ and $end$ markers, and puts the caret at $end$ (else after the code).</summary>
        public void Activate(CodeSnippet codeSnippet)
        {
            string code = (codeSnippet.CodeText ?? string.Empty).Replace("$selected$", string.Empty);
            int end = code.IndexOf("$end$", StringComparison.Ordinal);
            code = code.Replace("$end$", string.Empty);
            int offset = editor.Caret.Offset;
            editor.Document.ReplaceText(offset, 0, code);
            editor.Caret.Offset = offset + (end >= 0 ? end : code.Length);
        }
    }
}
