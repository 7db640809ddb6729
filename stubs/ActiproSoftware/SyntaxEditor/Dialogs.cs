// Stand-in for Actipro SyntaxEditor 4 sample dialogs: GoToLineForm, and SpellCheckForm, a plain stand-in that only says no spelling dictionary is installed (a spell checker would outgrow its only caller).
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>Asks for a line number; OK moves the caret to the start of that line.</summary>
    public class GoToLineForm : Form
    {
        private readonly SyntaxEditor editor;
        private readonly NumericUpDown lineNumber;

        public GoToLineForm(SyntaxEditor editor)
        {
            this.editor = editor;
            string text = editor.Document.Text;
            int count = 1, current = 1;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\n')
                    continue;
                count++;
                if (i < editor.Caret.Offset)
                    current++;
            }
            Text = "Go To Line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 92);
            lineNumber = new NumericUpDown { Name = "lineNumber", Minimum = 1, Maximum = count, Value = current, Location = new Point(10, 30), Width = 240 };
            Button ok = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(94, 60) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(175, 60) };
            ok.Click += (sender, e) => GoToLine((int)lineNumber.Value);
            Controls.AddRange(new Control[] { new Label { Text = string.Format("&Line number (1 - {0}):", count), Location = new Point(10, 10), AutoSize = true }, lineNumber, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void GoToLine(int line)
        {
            string text = editor.Document.Text;
            int offset = 0;
            for (int i = 1; i < line && offset >= 0; i++)
                offset = text.IndexOf('\n', offset) + 1;
            editor.Caret.Offset = offset;
        }
    }

    public class SpellCheckForm : Form
    {
        private readonly SyntaxEditor editor;

        public SpellCheckForm(SyntaxEditor editor)
        {
            this.editor = editor;
            Text = "Spelling";
        }

        /// <summary>Says that no spelling dictionary is installed.</summary>
        public void CheckSpelling()
        {
            MessageBox.Show(editor.FindForm(), "No spelling dictionary is installed, so the spelling cannot be checked.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
