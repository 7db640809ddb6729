// Stand-in for Actipro WinUICore: a context menu and its menu items (plain stand-in: the menu shows its items as buttons in a small window, image indexes are not shown).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore
{
    public class OwnerDrawContextMenu : ContextMenu
    {
        public OwnerDrawContextMenu(MenuItem[] menuItems) : base(menuItems)
        {
        }

        /// <summary>
        /// Shows the items in a small window at a point of the control and returns at once (Mono's ContextMenu.Show
        /// waits until a real click); the window is in Application.OpenForms; a click on an item closes it and runs
        /// the item's handler; Esc or leaving it closes it.
        /// </summary>
        public new void Show(Control control, Point pos)
        {
            Form popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, KeyPreview = true, BackColor = SystemColors.Menu };
            int y = 2;
            foreach (MenuItem item in MenuItems)
            {
                if (item.Text == "-")
                {
                    popup.Controls.Add(new Label { BorderStyle = BorderStyle.Fixed3D, Bounds = new Rectangle(4, y + 3, 192, 2) });
                    y += 8;
                    continue;
                }
                Button button = new Button { Text = item.Text, Bounds = new Rectangle(2, y, 196, 24), FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, Enabled = item.Enabled };
                button.FlatAppearance.BorderSize = 0;
                button.Click += (sender, e) =>
                {
                    popup.Close();
                    item.PerformClick();
                };
                popup.Controls.Add(button);
                y += 24;
            }
            popup.Bounds = new Rectangle(control.PointToScreen(pos), new Size(200, y + 2));
            popup.Deactivate += (sender, e) => popup.Close();
            popup.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                    popup.Close();
            };
            popup.Show(control.FindForm());
        }
    }

    /// <summary>A menu item whose click runs its handler; "-" makes a separator.</summary>
    public class OwnerDrawMenuItem : MenuItem
    {
        public OwnerDrawMenuItem(string text) : base(text)
        {
        }

        public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
        {
            Tag = tag;
        }
    }
}
