// Stand-in for Actipro SyntaxEditor 4: line, word and character counts of a text, shown in a message box.
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class TextStatistics
    {
        private readonly string text;

        internal TextStatistics(string text)
        {
            this.text = text;
        }

        public void Show(IWin32Window owner, string title) =>
            MessageBox.Show(owner, string.Format("Lines: {0}\nWords: {1}\nCharacters: {2}", text.Split('\n').Length, Regex.Matches(text, @"\S+").Count, text.Length), title);
    }
}
