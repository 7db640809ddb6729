// Stand-in for the Custom Resolutions Manager's view model: registers, updates and describes plugins over CRManager for a hosted editor.
using System;
using System.IO;
using System.Linq;
using CustomResolutionsManager.Interface;
using CustomResolutionsManager.Model;

namespace CustomResolutionsManager.ViewModel
{
    public class CRManagerVM : ICRPluginCallBack, IDisposable
    {
        /// <summary>The manager serving this process, which ManagerServiceClient reaches.</summary>
        internal static CRManagerVM Serving;

        /// <summary>Reads the registry; with serve true this instance serves as the process's manager until disposed.</summary>
        public CRManagerVM(object owner, bool serve)
        {
            CRManager = new CRManager();
            if (serve)
                Serving = this;
        }

        public CRManager CRManager { get; }

        public void Dispose()
        {
            if (Serving == this)
                Serving = null;
        }

        public bool IsPluginContains(string path)
        {
            return CRManager.Find(path) != null;
        }

        public bool RegisterProject(ref string path, string name, string vendor, string description, string guid, out string projectPath)
        {
            projectPath = string.Empty;
            if (string.IsNullOrWhiteSpace(name) || !File.Exists(path) || CRManager.Plugins.Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
                return false;
            var stem = new string(name.Where(char.IsLetterOrDigit).ToArray());
            if (stem.Length == 0)
                stem = "Plugin";
            var plugin = new CRPlugin { Folder = stem, Name = name, Vendor = vendor, Description = description, Guid = guid, Dll = string.Empty };
            for (int i = 1; Directory.Exists(plugin.FolderPath); i++)
                plugin.Folder = stem + i;
            try
            {
                Directory.CreateDirectory(plugin.FolderPath);
                var copy = Path.Combine(plugin.FolderPath, "Plugin.cs");
                File.Copy(path, copy);
                CRManager.Save(plugin);
                CRManager.Plugins.Add(plugin);
                path = copy;
                projectPath = plugin.Folder;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ReplaceProject(string projectPath, string filePath, out string error)
        {
            var plugin = CRManager.Find(projectPath);
            error = plugin == null ? "Unknown plugin: " + projectPath : !File.Exists(filePath) ? "File not found: " + filePath : string.Empty;
            if (error.Length > 0)
                return false;
            try
            {
                var target = Path.Combine(plugin.FolderPath, Path.GetFileName(filePath));
                if (!string.Equals(Path.GetFullPath(target), Path.GetFullPath(filePath), StringComparison.OrdinalIgnoreCase))
                    File.Copy(filePath, target, true);
                plugin.Dll = Path.GetFileName(filePath);
                CRManager.Save(plugin);
                return true;
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }

        public bool GetInfoProject(string projectPath, out string name, out string vendor, out string description)
        {
            var plugin = CRManager.Find(projectPath);
            name = plugin?.Name;
            vendor = plugin?.Vendor;
            description = plugin?.Description;
            return plugin != null;
        }

        public bool SaveProject(string projectPath)
        {
            var plugin = CRManager.Find(projectPath);
            if (plugin != null)
                CRManager.Save(plugin);
            return plugin != null;
        }

        public bool Ping()
        {
            return true;
        }
    }
}
