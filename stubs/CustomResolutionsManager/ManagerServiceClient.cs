// Stand-in for the Custom Resolutions Manager's service client: it reaches a manager only while a CRManagerVM serves in this process.
using CustomResolutionsManager.ViewModel;

namespace CustomResolutionsManager
{
    public class ManagerServiceClient
    {
        public bool IsInit => CRManagerVM.Serving != null;

        public bool IsPluginContains(string path)
        {
            return IsInit && CRManagerVM.Serving.IsPluginContains(path);
        }

        /// <summary>Puts the built dll into the plugin's folder and writes its info file.</summary>
        public bool RegUpdatePlugin(string name, string dllPath, out string error)
        {
            var manager = CRManagerVM.Serving;
            error = manager == null ? "The Custom Resolutions Manager is not running." : string.Empty;
            return manager != null && manager.ReplaceProject(name, dllPath, out error) && manager.SaveProject(name);
        }
    }
}
