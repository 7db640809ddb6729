using System;
using System.IO;
using System.Windows.Forms;
using CustomResolutionsEditor.View;

namespace CustomResolutionsEditor
{
    public static class Program
    {
        /// <summary>The editor's folder under the user's application data (created on first use), ending with a separator.</summary>
        public static readonly string ProjectPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Custom Resolutions Editor")).FullName + Path.DirectorySeparatorChar;

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
