namespace CustomResolutionsEditor.Model
{
    /// <summary>The plugin project being edited.</summary>
    public static class UserPluginProject
    {
        public static string Name = string.Empty;
        public static string Vendor = string.Empty;
        public static string Description = string.Empty;

        /// <summary>The project's folder.</summary>
        public static string ProjectPath = Program.ProjectPath;

        /// <summary>True until a project is created or the manager hands one in.</summary>
        public static bool isDefault = true;
    }
}
