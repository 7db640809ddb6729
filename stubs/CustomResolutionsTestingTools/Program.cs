// Stand-in for the maker's CustomResolutionsTestingTools.exe: a plain window listing the custom resolutions found in the dll given as /path:"<dll>".
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomResolutionsTypes;

namespace CustomResolutionsTestingTools
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var path = args.Select(a => a.Trim('"')).Where(a => a.StartsWith("/path:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(6).Trim('"')).FirstOrDefault();
            Application.EnableVisualStyles();
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (var c in new[] { "Name", "Vendor", "Description", "Guid" })
                list.Columns.Add(c, c == "Guid" ? 240 : 120);
            try
            {
                var assembly = Assembly.LoadFrom(path ?? throw new ArgumentException("Usage: CustomResolutionsTestingTools /path:\"<dll>\""));
                foreach (var t in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(ICustomResolution).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    try
                    {
                        var plugin = (ICustomResolution)Activator.CreateInstance(t);
                        list.Items.Add(new ListViewItem(new[] { plugin.Name, plugin.Vendor, plugin.Description?.Replace("\r\n", " ").Replace('\n', ' '), plugin.Guid.ToString() }));
                    }
                    catch (Exception e)
                    {
                        list.Items.Add(new ListViewItem(new[] { t.FullName, "", (e.InnerException ?? e).Message }));
                    }
                }
                if (list.Items.Count == 0)
                    list.Items.Add(new ListViewItem(new[] { "", "", "No custom resolution found in " + path }));
            }
            catch (Exception e)
            {
                list.Items.Add(new ListViewItem(new[] { "", "", e.Message }));
            }
            var form = new Form { Text = "Custom Resolutions Testing Tools - " + path, ClientSize = new System.Drawing.Size(660, 240) };
            form.Controls.Add(list);
            Application.Run(form);
        }
    }
}
