// Stand-in for the Custom Resolutions Manager's callback interface, through which a hosted editor reaches the manager.
namespace CustomResolutionsManager.Interface
{
    public interface ICRPluginCallBack
    {
        /// <summary>Registers a new plugin from the file at path; path then names the plugin's copy and projectPath its folder. False when refused.</summary>
        bool RegisterProject(ref string path, string name, string vendor, string description, string guid, out string projectPath);

        /// <summary>Puts the built dll at filePath into the plugin's folder and records it.</summary>
        bool ReplaceProject(string projectPath, string filePath, out string error);

        bool GetInfoProject(string projectPath, out string name, out string vendor, out string description);

        /// <summary>Writes the plugin's info file.</summary>
        bool SaveProject(string projectPath);

        bool Ping();
    }
}
