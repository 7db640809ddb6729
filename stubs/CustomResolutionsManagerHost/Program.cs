// Stand-in for the Custom Resolutions Manager program, the host's part only: its CRManagerVM serves as the manager and opens the editor in service mode.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomResolutionsEditor.Model;
using CustomResolutionsEditor.View;
using CustomResolutionsManager.Model;
using CustomResolutionsManager.ViewModel;

namespace CustomResolutionsManagerHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The editor's own folder, where NewProjectService writes its temporary file; the editor's Main creates it when it runs alone.
            Directory.CreateDirectory(UserPluginProject.ProjectPath);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new HostForm());
        }
    }

    internal class HostForm : Form
    {
        private readonly CRManagerVM manager;
        private readonly ListBox plugins = new ListBox { Name = "plugins", Bounds = new Rectangle(12, 12, 300, 180) };
        private MainForm editor;

        public HostForm()
        {
            manager = new CRManagerVM(this, true);
            Text = "Custom Resolutions Manager";
            ClientSize = new Size(444, 204);
            Controls.Add(plugins);
            AddButton("&New", 12, NewProject);
            AddButton("&Open", 44, OpenProject);
            AddButton("Close &saving", 76, () => editor?.CloseForce(true));
            AddButton("Close &discarding", 108, () => editor?.CloseForce(false));
            ListPlugins();
        }

        private void AddButton(string text, int top, Action click)
        {
            var button = new Button { Text = text, Bounds = new Rectangle(320, top, 112, 26) };
            button.Click += (s, e) => click();
            Controls.Add(button);
        }

        private void ListPlugins()
        {
            plugins.DataSource = manager.CRManager.Plugins.ToArray();
        }

        /// <summary>A new editor in service mode; null while one is open.</summary>
        private MainForm NewEditor()
        {
            if (editor != null)
            {
                editor.Activate();
                return null;
            }
            return new MainForm { PluginCallBack = manager };
        }

        private void ShowEditor(MainForm form)
        {
            editor = form;
            form.FormClosed += (s, e) =>
            {
                editor = null;
                manager.CRManager.SaveAll();
                ListPlugins();
            };
            form.Show();
            ListPlugins();
        }

        private void NewProject()
        {
            var form = NewEditor();
            if (form == null)
                return;
            if (form.NewProjectService())
                ShowEditor(form);
            else
                form.Dispose();
        }

        private void OpenProject()
        {
            var plugin = plugins.SelectedItem as CRPlugin;
            var form = plugin == null ? null : NewEditor();
            if (form == null)
                return;
            UserPluginProject.ProjectPath = plugin.Folder;
            manager.GetInfoProject(plugin.Folder, out UserPluginProject.Name, out UserPluginProject.Vendor, out UserPluginProject.Description);
            form.UpdateNameForm();
            if (form.OpenFileService(Path.Combine(plugin.FolderPath, "Plugin.cs")))
                ShowEditor(form);
            else
                form.Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            editor?.Close();
            e.Cancel = editor != null;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            manager.Dispose();
            base.OnFormClosed(e);
        }
    }
}
