// Stand-in for Actipro SyntaxEditor 4: find/replace options, status events and the modeless Find and Replace dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// The stub holds only the find and replace texts. The library's options also hold settings
    /// such as match case, whole word and search direction. Searches in this stub therefore always
    /// run forward and ignore case.
    /// </summary>
    public class FindReplaceOptions
    {
        public string FindText { get; set; } = string.Empty;

        public string ReplaceText { get; set; } = string.Empty;
    }

    public enum FindReplaceStatusChangeType
    {
        Find,
        /// <summary>The search went past the document's end and wrapped.</summary>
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

        /// <summary>
        /// The stub's dialog builds only two text boxes and four buttons; the library's dialog also
        /// offers controls for the search options, which cannot be set here.
        /// </summary>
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
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Fi&nd what:", Location = new Point(8, 13), AutoSize = true }, findTextBox,
                new Label { Text = "Re&place with:", Location = new Point(8, 41), AutoSize = true }, replaceTextBox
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

        private void ReadOptions()
        {
            options.FindText = findTextBox.Text;
            options.ReplaceText = replaceTextBox.Text;
        }

        /// <summary>Selects the next match from an offset (default: the selection's end), wrapping at the document's end.</summary>
        private void FindNext(int? from, bool report)
        {
            ReadOptions();
            string find = options.FindText, text = editor.Document.Text;
            if (find.Length == 0)
                return;
            int index = text.IndexOf(find, Math.Min(from ?? editor.SelectedView.Selection.TextRange.LastOffset, text.Length), StringComparison.OrdinalIgnoreCase);
            bool wrapped = index < 0;
            if (wrapped)
                index = text.IndexOf(find, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                if (report)
                    NotFound();
                return;
            }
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
            if (find.Length == 0 || selection.Length != find.Length || string.Compare(text, selection.FirstOffset, find, 0, find.Length, StringComparison.OrdinalIgnoreCase) != 0)
            {
                FindNext(null, true);
                return;
            }
            editor.Document.ReplaceText(selection.FirstOffset, selection.Length, options.ReplaceText);
            FindNext(selection.FirstOffset + options.ReplaceText.Length, false);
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
            for (int index = 0; (index = editor.Document.Text.IndexOf(find, index, StringComparison.OrdinalIgnoreCase)) >= 0; index += options.ReplaceText.Length, count++)
                editor.Document.ReplaceText(index, find.Length, options.ReplaceText);
            if (count > 0)
                OnStatusChanged(FindReplaceStatusChangeType.Replace);
            else
                NotFound();
        }

        private void NotFound()
        {
            MessageBox.Show(this, string.Format("The text \"{0}\" was not found.", options.FindText), Text);
        }

        private void OnStatusChanged(FindReplaceStatusChangeType changeType)
        {
            StatusChanged?.Invoke(this, new FindReplaceStatusChangeEventArgs(changeType, options));
        }
    }
}
