// Stand-in for Actipro SyntaxEditor 4: line, word and character counts of a text, shown in a small window.
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class TextStatistics
    {
        private readonly int lines = 1, words, characters, whitespace;

        internal TextStatistics(string text)
        {
            text = text ?? string.Empty;
            characters = text.Length;
            bool inWord = false;
            foreach (char c in text)
            {
                bool space = char.IsWhiteSpace(c);
                if (c == '\n')
                    lines++;
                if (space)
                    whitespace++;
                else if (!inWord)
                    words++;
                inWord = !space;
            }
        }

        /// <summary>Shows the counts in a modal window.</summary>
        public void Show(IWin32Window owner, string title)
        {
            using (Form form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 120) })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(175, 88) };
                form.Controls.Add(new Label { Location = new Point(10, 10), Size = new Size(240, 72), Text = string.Format("Lines: {0}\nWords: {1}\nCharacters: {2}\nCharacters (no whitespace): {3}", lines, words, characters, characters - whitespace) });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.CancelButton = ok;
                form.ShowDialog(owner);
            }
        }
    }
}
