// Stand-in for Actipro SyntaxEditor 4: the IntelliPrompt member list (plain stand-in: a list box popup with the description as plain text beside it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex) : this(text, imageIndex, null) { }

        public IntelliPromptMemberListItem(string text, int imageIndex, object tag)
        {
            Text = text;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        public string Text { get; }

        public int ImageIndex { get; }

        public object Tag { get; }

        /// <summary>Markup shown beside the list while the item is selected.</summary>
        public string Description { get; set; }
    }

    public class IntelliPromptMemberList : IEnumerable
    {
        // Indexes in SyntaxEditor.ReflectionImageList, for the C# outline.
        internal const int ClassImage = 0, DelegateImage = 4, EnumImage = 6, InterfaceImage = 8, StructImage = 10;
        internal const int EventImage = 12, FieldImage = 13, PropertyImage = 14, MethodImage = 15, NamespaceImage = 22;
        private const int MaxVisibleItems = 10;

        private readonly SyntaxEditor editor;
        private readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
        private IntelliPromptPopup popup;
        private ListBox listBox;
        private int startOffset, endOffset;
        private bool filtering;

        internal IntelliPromptMemberList(SyntaxEditor editor)
        {
            this.editor = editor;
            editor.DocumentTextChanged += (sender, e) => OnEditorChanged(e.Offset, e.InsertedText.Length - e.DeletedText.Length);
            editor.SelectionChanged += (sender, e) => OnEditorChanged(0, 0);
        }

        /// <summary>Kept for the callers; the plain list shows no images.</summary>
        public ImageList ImageList { get; set; }

        public int Count => items.Count;

        public IntelliPromptMemberListItem SelectedItem { get; private set; }

        private bool Visible => popup != null && popup.Visible;

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public void Clear()
        {
            Hide();
            items.Clear();
            SelectedItem = null;
        }

        /// <summary>Only letters, digits and '_' keep the list open in this stand-in, so there is nothing else to reset.</summary>
        public void ResetAllowedCharacters()
        {
        }

        public void AddRange(IntelliPromptMemberListItem[] newItems)
        {
            items.AddRange(newItems);
        }

        /// <summary>Shows the list at the caret.</summary>
        public void Show()
        {
            Show(editor.Caret.Offset, 0);
        }

        /// <summary>Shows the list for the text range that a chosen item replaces; typing filters it.</summary>
        public void Show(int startOffset, int length)
        {
            if (items.Count == 0)
                return;
            this.startOffset = startOffset;
            endOffset = startOffset + length;
            items.Sort((a, b) => string.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase));
            if (popup == null || popup.IsDisposed)
                CreatePopup();
            SelectedItem = null;
            listBox.Width = Math.Max(120, Math.Min(400, items.Take(500).Max(item => TextRenderer.MeasureText(item.Text ?? "", listBox.Font).Width) + 24));
            Filter();
            popup.ShowAt(editor.OffsetToScreenPoint(startOffset), PopupSize());
        }

        /// <summary>Completes the word at once when exactly one item starts with it; otherwise shows the list.</summary>
        public void CompleteWord(int startOffset, int length)
        {
            string prefix = Substring(startOffset, startOffset + length);
            IntelliPromptMemberListItem[] matches = items.Where(item => StartsWith(item, prefix)).ToArray();
            if (matches.Length != 1)
            {
                Show(startOffset, length);
                return;
            }
            Hide();
            Insert(matches[0], startOffset, Math.Max(startOffset + length, editor.Caret.Offset));
        }

        /// <summary>Adds nothing: the plain list reads no types (only editor_TriggerActivated calls this, which never fires for C#).</summary>
        public void AddReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags)
        {
        }

        /// <summary>Adds nothing, as <see cref="AddReflectionForTypeMembers"/>.</summary>
        public void AddReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, Predicate<Type> typeFilter, bool fullNames)
        {
        }

        internal bool ProcessKey(Keys keyData)
        {
            if (!Visible)
                return false;
            switch (keyData)
            {
                case Keys.Up: Move(-1); return true;
                case Keys.Down: Move(1); return true;
                case Keys.PageUp: Move(-MaxVisibleItems); return true;
                case Keys.PageDown: Move(MaxVisibleItems); return true;
                case Keys.Enter:
                case Keys.Tab:
                    return Commit();
                case Keys.Escape:
                    Cancel();
                    return true;
            }
            return false;
        }

        private void CreatePopup()
        {
            popup = new IntelliPromptPopup(editor);
            listBox = new ListBox { Dock = DockStyle.Left, IntegralHeight = false, BorderStyle = BorderStyle.None, DisplayMember = "Text" };
            listBox.SelectedIndexChanged += (sender, e) => { if (!filtering) OnSelectedItemChanged(); };
            listBox.Click += (sender, e) => popup.FocusEditor();
            listBox.DoubleClick += (sender, e) => Commit();
            popup.Controls.Add(listBox);
        }

        private Size PopupSize()
        {
            Size description = popup.SetText(IntelliPrompt.MarkupToPlainText(SelectedItem?.Description));
            int height = listBox.ItemHeight * Math.Max(1, Math.Min(MaxVisibleItems, listBox.Items.Count)) + 4;
            return new Size(listBox.Width + description.Width, Math.Max(height, description.Height));
        }

        /// <summary>Lists the items that start with the typed text (all when none does) and selects the first.</summary>
        private void Filter()
        {
            string prefix = Substring(startOffset, editor.Caret.Offset);
            IntelliPromptMemberListItem[] matches = items.Where(item => StartsWith(item, prefix)).ToArray();
            filtering = true;
            listBox.BeginUpdate();
            listBox.Items.Clear();
            listBox.Items.AddRange(matches.Length > 0 ? matches : items.ToArray());
            if (matches.Length > 0)
                listBox.SelectedIndex = Math.Max(0, Array.FindIndex(matches, item => string.Equals(item.Text, prefix, StringComparison.OrdinalIgnoreCase)));
            listBox.EndUpdate();
            filtering = false;
            if (listBox.SelectedItem != SelectedItem)
                OnSelectedItemChanged();
        }

        private void OnSelectedItemChanged()
        {
            SelectedItem = listBox.SelectedItem as IntelliPromptMemberListItem;
            editor.RaiseIntelliPromptMemberListSelectedItemChanged();
            if (SelectedItem != null)
                editor.Document.Language?.RaiseMemberListItemDescriptionRequested(editor, EventArgs.Empty);
            if (Visible)
                popup.ShowAt(popup.Location, PopupSize());
        }

        private void Move(int delta)
        {
            if (listBox.Items.Count > 0)
                listBox.SelectedIndex = Math.Max(0, Math.Min(listBox.Items.Count - 1, listBox.SelectedIndex + delta));
        }

        /// <summary>Follows typing and caret moves: the range grows with typed text; leaving it closes the list.</summary>
        private void OnEditorChanged(int changeOffset, int delta)
        {
            if (!Visible)
                return;
            string text = editor.Document.Text;
            int caret = editor.Caret.Offset;
            if (changeOffset <= endOffset)
                endOffset = Math.Max(startOffset, endOffset + delta);
            bool inside = caret >= startOffset && caret <= endOffset && caret <= text.Length;
            for (int i = startOffset; inside && i < caret; i++)
                inside = char.IsLetterOrDigit(text[i]) || text[i] == '_';
            if (inside)
                Filter();
            else
                Cancel();
        }

        /// <summary>Inserts the selected item over the range, unless a Closing handler cancels; false when nothing is selected.</summary>
        private bool Commit()
        {
            IntelliPromptMemberListItem item = SelectedItem;
            if (item == null)
            {
                Cancel();
                return false;
            }
            CancelEventArgs e = new CancelEventArgs();
            editor.RaiseIntelliPromptMemberListClosing(e);
            Hide();
            if (!e.Cancel)
                Insert(item, startOffset, Math.Max(endOffset, editor.Caret.Offset));
            return true;
        }

        private void Cancel()
        {
            editor.RaiseIntelliPromptMemberListClosing(new CancelEventArgs(true));
            Hide();
        }

        private void Hide()
        {
            if (Visible)
                popup.Hide();
        }

        private void Insert(IntelliPromptMemberListItem item, int start, int end)
        {
            editor.Document.ReplaceText(start, end - start, item.Text);
            editor.Caret.Offset = start + item.Text.Length;
        }

        private string Substring(int start, int end)
        {
            string text = editor.Document.Text;
            start = Math.Max(0, Math.Min(start, text.Length));
            return text.Substring(start, Math.Max(0, Math.Min(end, text.Length) - start));
        }

        private static bool StartsWith(IntelliPromptMemberListItem item, string prefix)
        {
            return item.Text != null && item.Text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
