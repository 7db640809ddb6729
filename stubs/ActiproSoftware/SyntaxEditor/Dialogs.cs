// Stand-in for Actipro SyntaxEditor 4 sample dialogs: GoToLineForm, and SpellCheckForm, a plain stand-in that only says no spelling dictionary is installed (a spell checker would outgrow its only caller).
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>Asks for a line number; OK moves the caret to the start of that line.</summary>
    public class GoToLineForm : Form
    {
        public GoToLineForm(SyntaxEditor editor)
        {
            NumericUpDown lineNumber = new NumericUpDown { Minimum = 1, Maximum = editor.Document.Lines.Count, Dock = DockStyle.Top };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            ok.Click += (sender, e) => editor.Caret.Offset = editor.Document.Lines[(int)lineNumber.Value - 1].StartOffset;
            Text = "Go To Line";
            ClientSize = new Size(200, 50);
            Controls.AddRange(new Control[] { lineNumber, ok });
            AcceptButton = ok;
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
