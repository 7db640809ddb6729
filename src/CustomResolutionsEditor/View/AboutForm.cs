/*
 * Builds a fixed-size About dialog in code. It shows the product title from resources in bold, the
 * version of the assembly that holds AboutForm, and one OK button.
 */
using System.Drawing;
using System.Windows.Forms;
using CustomResolutionsEditor.Properties;

namespace CustomResolutionsEditor.View
{
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Text = "About " + Resources.TitleProduct;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 120);
            Controls.Add(new Label { Text = Resources.TitleProduct, Font = new Font(Font.FontFamily, 12f, FontStyle.Bold), Bounds = new Rectangle(12, 14, 296, 24) });
            Controls.Add(new Label { Text = "Version " + typeof(AboutForm).Assembly.GetName().Version, Bounds = new Rectangle(12, 46, 296, 20) });
            var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(233, 84, 75, 25) };
            Controls.Add(ok);
            // The single button is both the accept and the cancel button. Enter and Esc each click
            // it, and its DialogResult ends a modal showing with OK.
            AcceptButton = CancelButton = ok;
        }
    }
}
