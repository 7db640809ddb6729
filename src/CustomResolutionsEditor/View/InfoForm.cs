/*
 * Builds a small fixed dialog whose only content is a centered two-line notice filling the client
 * area. It has no buttons and no code that closes it, so it stays until it is closed from the
 * title bar or by the code that shows it.
 */
using System.Drawing;
using System.Windows.Forms;
using CustomResolutionsEditor.Properties;

namespace CustomResolutionsEditor.View
{
    /// <summary>Shown while the testing tool runs.</summary>
    public class InfoForm : Form
    {
        public InfoForm()
        {
            Text = Resources.TitleProduct;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 80);
            Controls.Add(new Label
            {
                Text = "The testing tool is running.\nThis window closes when the tool exits.",
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
            });
        }
    }
}
