// Stand-in for the maker's CustomResolutionsTestingTools.exe: /path:"<dll>" lists the dll's custom resolutions and the bars each builds from test ticks.
using System;
using System.Collections.Generic;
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
            Application.Run(new TestForm(path));
        }
    }

    internal class TestForm : Form
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly List<Tick> ticks = new List<Tick>();

        public TestForm(string path)
        {
            Text = "Custom Resolutions Testing Tools - " + path;
            ClientSize = new System.Drawing.Size(780, 240);
            foreach (var c in new[] { "Name", "Vendor", "Description", "Guid", "Bars from 1000 test ticks" })
                list.Columns.Add(c, c == "Guid" ? 240 : 120);
            list.DoubleClick += (s, e) => ShowSettings();
            Controls.Add(list);
            var random = new Random(1);
            double price = 100;
            for (int i = 0; i < 1000; i++)
                ticks.Add(new Tick(DateTime.Today.AddSeconds(i), price += (random.Next(3) - 1) * 0.25, 1));
            try
            {
                var assembly = Assembly.LoadFrom(path ?? throw new ArgumentException("Usage: CustomResolutionsTestingTools /path:\"<dll>\""));
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var t in types.Where(t => t.IsClass && !t.IsAbstract && typeof(ICustomResolution).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null))
                    Add(t);
                if (list.Items.Count == 0)
                    list.Items.Add(new ListViewItem(new[] { "", "", "No custom resolution found in " + path }));
            }
            catch (Exception e)
            {
                list.Items.Add(new ListViewItem(new[] { "", "", e.Message }));
            }
        }

        private void Add(Type type)
        {
            var item = new ListViewItem(new[] { type.FullName, "", "", "", "" });
            list.Items.Add(item);
            try
            {
                var plugin = (ICustomResolution)Activator.CreateInstance(type);
                item.Tag = plugin;
                item.SubItems[0].Text = plugin.Name;
                item.SubItems[1].Text = plugin.Vendor;
                item.SubItems[2].Text = plugin.Description?.Replace("\r\n", " ").Replace('\n', ' ');
                item.SubItems[3].Text = plugin.Guid.ToString();
                item.SubItems[4].Text = plugin.BuildBars(ticks).Count.ToString();
            }
            catch (Exception e)
            {
                item.SubItems[4].Text = (e.InnerException ?? e).Message;
            }
        }

        /// <summary>Opens the selected plugin's settings dialog, if it has one, and builds its bars again.</summary>
        private void ShowSettings()
        {
            var item = list.SelectedItems.Count == 1 ? list.SelectedItems[0] : null;
            if (item?.Tag is ICustomResolutionSettings settings && settings.ShowSettings())
                item.SubItems[4].Text = ((ICustomResolution)item.Tag).BuildBars(ticks).Count.ToString();
        }
    }
}
