// Stand-in for the Custom Resolutions Manager's plugin registry: one folder per plugin under DefaultCustomResolutionsPath, each with a plugin.xml info file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CustomResolutionsManager.Model
{
    /// <summary>A registered plugin as its info file records it.</summary>
    public class CRPlugin
    {
        public string Folder, Name, Vendor, Description, Guid, Dll;

        public string FolderPath => Path.Combine(CRManager.Root, Folder);

        public override string ToString() => Name + " (" + Folder + ")";
    }

    public class CRManager
    {
        public const string InfoFile = "plugin.xml";

        public static string Root => ProductPathInfo.ProductPathInfo.DefaultCustomResolutionsPath;

        public List<CRPlugin> Plugins { get; } = new List<CRPlugin>();

        /// <summary>Reads every plugin folder's info file; folders without a readable one are not plugins.</summary>
        public CRManager()
        {
            foreach (var dir in Directory.GetDirectories(Root).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    var x = XElement.Load(Path.Combine(dir, InfoFile));
                    Func<string, string> a = n => (string)x.Attribute(n) ?? string.Empty;
                    Plugins.Add(new CRPlugin { Folder = Path.GetFileName(dir), Name = a("name"), Vendor = a("vendor"), Description = a("description"), Guid = a("guid"), Dll = a("dll") });
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>The plugin in a folder, given by its name or by its full path; null if none is registered there.</summary>
        public CRPlugin Find(string folder)
        {
            if (string.IsNullOrWhiteSpace(folder))
                return null;
            folder = folder.TrimEnd('/', '\\');
            var p = Plugins.FirstOrDefault(x => string.Equals(x.Folder, Path.GetFileName(folder), StringComparison.OrdinalIgnoreCase));
            if (p == null || !Directory.Exists(p.FolderPath))
                return null;
            return !Path.IsPathRooted(folder) || string.Equals(Path.GetFullPath(folder), Path.GetFullPath(p.FolderPath), StringComparison.OrdinalIgnoreCase) ? p : null;
        }

        public void Save(CRPlugin p)
        {
            Directory.CreateDirectory(p.FolderPath);
            new XElement("plugin", new XAttribute("name", p.Name ?? ""), new XAttribute("vendor", p.Vendor ?? ""), new XAttribute("description", p.Description ?? ""),
                new XAttribute("guid", p.Guid ?? ""), new XAttribute("dll", p.Dll ?? "")).Save(Path.Combine(p.FolderPath, InfoFile));
        }

        public void SaveAll()
        {
            Plugins.ForEach(Save);
        }
    }
}
