/*
 * Builds the New Project dialog in code and, on OK, writes the entries into UserPluginProject. The
 * constructor stacks labelled rows through AddRow, which moves a shared y cursor down, so the
 * buttons land below the last row. A Location row with a Browse button is added only when no
 * manager callback is given. The template combo lists the keys of Templates in enumeration order,
 * and selectedTemplateIndex picks among them. The dialog closes only through ok_Click's checks or
 * through Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomResolutionsEditor.Model;
using CustomResolutionsEditor.Properties;
using CustomResolutionsManager.Interface;

namespace CustomResolutionsEditor.View
{
    /// <summary>The New Project dialog: name, vendor, description, template and (without a manager) location.</summary>
    public class MasterPlugin : Form
    {
        /// <summary>Template text by the display name shown in <see cref="cmbTemplates"/>.</summary>
        public readonly Dictionary<string, string> Templates = new Dictionary<string, string>
        {
            { "Plugin", Resources.TemplatePlugin },
            { "Plugin with form", Resources.TemplatePluginForm },
            { "Heikin Ashi", Resources.TemplateHeikinAshi },
            { "Kagi", Resources.TemplateKagi },
            { "Line Break", Resources.TemplateLineBreak },
            { "Point & Figure", Resources.TemplatePointFigure },
            { "Renko", Resources.TemplateRenko },
        };

        public readonly ComboBox cmbTemplates = new ComboBox { Name = "cmbTemplates", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtName = new TextBox { Name = "txtName" };
        private readonly TextBox txtVendor = new TextBox { Name = "txtVendor" };
        private readonly TextBox txtDescription = new TextBox { Name = "txtDescription", Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox txtLocation = new TextBox { Name = "txtLocation" };
        private readonly bool withLocation;

        /// <param name="unused">Not used.</param>
        /// <param name="editName">Opens on the values entered before.</param>
        /// <param name="callBack">The manager's callback; without one the dialog asks for a location.</param>
        public MasterPlugin(bool unused, bool editName, ICRPluginCallBack callBack, int selectedTemplateIndex)
        {
            withLocation = callBack == null;
            Text = "New Project";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Worked layout: the four rows leave y at 169, so the buttons span 177 to 202 inside a
            // height of 212. The Location row adds 31, which puts the buttons at 208 to 233 inside
            // 246.
            ClientSize = new Size(434, withLocation ? 246 : 212);

            int y = 12;
            AddRow("&Name:", txtName, ref y, 23);
            AddRow("&Vendor:", txtVendor, ref y, 23);
            AddRow("&Description:", txtDescription, ref y, 56);
            AddRow("&Template:", cmbTemplates, ref y, 23);
            if (withLocation)
            {
                AddRow("&Location:", txtLocation, ref y, 23);
                // Frees 81 pixels, the 75-wide Browse button plus a 6-pixel gap, so the button
                // ends at 422 like the other boxes.
                txtLocation.Width -= 81;
                txtLocation.Text = UserPluginProject.ProjectPath;
                var browse = new Button { Name = "btnBrowse", Text = "&Browse...", Bounds = new Rectangle(txtLocation.Right + 6, txtLocation.Top - 1, 75, 25) };
                browse.Click += delegate
                {
                    var path = txtLocation.Text;
                    // The box changes only when GetPathDialog returns true.
                    if (MainForm.GetPathDialog(ref path))
                        txtLocation.Text = path;
                };
                Controls.Add(browse);
            }
            // Unlike Cancel, OK has no DialogResult, so clicking it or pressing Enter does not
            // close the dialog by itself; ok_Click decides.
            var ok = new Button { Name = "btnOK", Text = "OK", Bounds = new Rectangle(266, y + 8, 75, 25) };
            var cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(347, y + 8, 75, 25) };
            ok.Click += ok_Click;
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            foreach (var name in Templates.Keys)
                cmbTemplates.Items.Add(name);
            // Clamps the caller's index into the list: with seven templates, 9 becomes 6 and -1
            // becomes 0.
            cmbTemplates.SelectedIndex = Math.Max(0, Math.Min(selectedTemplateIndex, cmbTemplates.Items.Count - 1));
            if (editName)
            {
                txtName.Text = UserPluginProject.Name;
                txtVendor.Text = UserPluginProject.Vendor;
                txtDescription.Text = UserPluginProject.Description;
            }
        }

        /// <summary>
        /// Places the label at x 12 and the box at x 104, 318 wide, both at the cursor. The cursor
        /// then advances by the box height plus an 8-pixel gap.
        /// </summary>
        private void AddRow(string caption, Control box, ref int y, int height)
        {
            Controls.Add(new Label { Text = caption, Bounds = new Rectangle(12, y + 3, 86, 20) });
            box.Bounds = new Rectangle(104, y, 318, height);
            Controls.Add(box);
            y += height + 8;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // The name is trimmed first, so a name of only spaces counts as empty and is rejected.
            var name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show(this, "Enter a project name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtName.Focus();
                return;
            }
            UserPluginProject.Name = name;
            UserPluginProject.Vendor = txtVendor.Text.Trim();
            UserPluginProject.Description = txtDescription.Text.Trim();
            if (withLocation)
                UserPluginProject.ProjectPath = Path.Combine(txtLocation.Text.Trim(), name);
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
