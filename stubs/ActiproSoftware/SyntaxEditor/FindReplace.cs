// Stand-in for Actipro SyntaxEditor 4: find/replace options, status events and the modeless Find and Replace dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class FindReplaceOptions
    {
        public string FindText { get; set; } = string.Empty;

        public string ReplaceText { get; set; } = string.Empty;

        public bool MatchCase { get; set; }

        public bool SearchUp { get; set; }
    }

    public enum FindReplaceStatusChangeType
    {
        Find,
        /// <summary>The search went past the document's end and wrapped, or found nothing.</summary>
        FindPastDocumentEnd,
        Replace,
        Ready
    }

    public class FindReplaceStatusChangeEventArgs : EventArgs
    {
        public FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType changeType, FindReplaceOptions options)
        {
            ChangeType = changeType;
            Options = options;
        }

        public FindReplaceStatusChangeType ChangeType { get; }

        public FindReplaceOptions Options { get; }
    }

    public delegate void FindReplaceStatusChangeEventHandler(object sender, FindReplaceStatusChangeEventArgs e);

    /// <summary>A modeless dialog that finds and replaces text in an editor; closing it only hides it.</summary>
    public class FindReplaceForm : Form
    {
        private readonly SyntaxEditor editor;
        private readonly FindReplaceOptions options;
        private readonly TextBox findTextBox, replaceTextBox;
        private readonly CheckBox matchCaseCheckBox, searchUpCheckBox;

        public FindReplaceForm(SyntaxEditor editor, FindReplaceOptions options)
        {
            this.editor = editor;
            this.options = options;
            Text = "Find and Replace";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 126);
            findTextBox = new TextBox { Name = "findTextBox", Location = new Point(100, 10), Width = 210 };
            replaceTextBox = new TextBox { Name = "replaceTextBox", Location = new Point(100, 38), Width = 210 };
            matchCaseCheckBox = new CheckBox { Name = "matchCaseCheckBox", Text = "Match &case", Location = new Point(100, 66), AutoSize = true };
            searchUpCheckBox = new CheckBox { Name = "searchUpCheckBox", Text = "Search &up", Location = new Point(210, 66), AutoSize = true };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Fi&nd what:", Location = new Point(8, 13), AutoSize = true }, findTextBox,
                new Label { Text = "Re&place with:", Location = new Point(8, 41), AutoSize = true }, replaceTextBox,
                matchCaseCheckBox, searchUpCheckBox
            });
            Button findNextButton = AddButton("findNextButton", "&Find Next", 8, (sender, e) => FindNext(null, true));
            AddButton("replaceButton", "&Replace", 36, (sender, e) => Replace());
            AddButton("replaceAllButton", "Replace &All", 64, (sender, e) => ReplaceAll());
            Button closeButton = AddButton("closeButton", "Close", 92, (sender, e) => HideForm());
            AcceptButton = findNextButton;
            CancelButton = closeButton;
        }

        public event FindReplaceStatusChangeEventHandler StatusChanged;

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
                return;
            TextRange selection = editor.SelectedView.Selection.TextRange;
            string selected = selection.Length > 0 ? editor.Document.Text.Substring(selection.FirstOffset, selection.Length) : string.Empty;
            findTextBox.Text = selected.Length > 0 && selected.IndexOf('\n') < 0 ? selected : options.FindText;
            replaceTextBox.Text = options.ReplaceText;
            matchCaseCheckBox.Checked = options.MatchCase;
            searchUpCheckBox.Checked = options.SearchUp;
            findTextBox.SelectAll();
            findTextBox.Focus();
        }

        /// <summary>Hides instead of closing when the user closes the form, so that it can be shown again.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            HideForm();
        }

        private void HideForm()
        {
            Hide();
            OnStatusChanged(FindReplaceStatusChangeType.Ready);
        }

        private Button AddButton(string name, string text, int top, EventHandler onClick)
        {
            Button button = new Button { Name = name, Text = text, Location = new Point(322, top), Size = new Size(90, 24) };
            button.Click += onClick;
            Controls.Add(button);
            return button;
        }

        private StringComparison Comparison => options.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

        private void ReadOptions()
        {
            options.FindText = findTextBox.Text;
            options.ReplaceText = replaceTextBox.Text;
            options.MatchCase = matchCaseCheckBox.Checked;
            options.SearchUp = searchUpCheckBox.Checked;
        }

        /// <summary>Selects the next match from an offset (default: beyond the selection), wrapping at the document's end.</summary>
        private void FindNext(int? from, bool report)
        {
            ReadOptions();
            string find = options.FindText, text = editor.Document.Text;
            if (find.Length == 0)
                return;
            TextRange selection = editor.SelectedView.Selection.TextRange;
            int index = Search(text, find, from ?? (options.SearchUp ? selection.FirstOffset : selection.LastOffset));
            bool wrapped = index < 0;
            if (wrapped)
                index = Search(text, find, options.SearchUp ? text.Length : 0);
            if (index >= 0)
                editor.SelectedView.Selection.SelectRange(new TextRange(index, index + find.Length));
            if (report)
                OnStatusChanged(wrapped ? FindReplaceStatusChangeType.FindPastDocumentEnd : FindReplaceStatusChangeType.Find);
        }

        /// <summary>Replaces the selection when it is a match, then selects the next match.</summary>
        private void Replace()
        {
            ReadOptions();
            string find = options.FindText, text = editor.Document.Text;
            TextRange selection = editor.SelectedView.Selection.TextRange;
            if (find.Length == 0 || selection.Length != find.Length || string.Compare(text, selection.FirstOffset, find, 0, find.Length, Comparison) != 0)
            {
                FindNext(null, true);
                return;
            }
            editor.Document.ReplaceText(selection.FirstOffset, selection.Length, options.ReplaceText);
            FindNext(selection.FirstOffset + (options.SearchUp ? 0 : options.ReplaceText.Length), false);
            OnStatusChanged(FindReplaceStatusChangeType.Replace);
        }

        /// <summary>Replaces every match, each as one undoable edit.</summary>
        private void ReplaceAll()
        {
            ReadOptions();
            string find = options.FindText;
            if (find.Length == 0)
                return;
            int count = 0;
            for (int index = 0; (index = editor.Document.Text.IndexOf(find, index, Comparison)) >= 0; index += options.ReplaceText.Length, count++)
                editor.Document.ReplaceText(index, find.Length, options.ReplaceText);
            OnStatusChanged(count > 0 ? FindReplaceStatusChangeType.Replace : FindReplaceStatusChangeType.FindPastDocumentEnd);
        }

        /// <summary>The first match from the offset in the search direction (up: the nearest starting before it), or -1.</summary>
        private int Search(string text, string find, int from)
        {
            if (!options.SearchUp)
                return from <= text.Length ? text.IndexOf(find, from, Comparison) : -1;
            for (int i = Math.Min(from - 1, text.Length - find.Length); i >= 0; i--)
            {
                if (string.Compare(text, i, find, 0, find.Length, Comparison) == 0)
                    return i;
            }
            return -1;
        }

        private void OnStatusChanged(FindReplaceStatusChangeType changeType)
        {
            StatusChanged?.Invoke(this, new FindReplaceStatusChangeEventArgs(changeType, options));
        }
    }
}
