// Stand-in for the maker's ProductPathInfo library: where the product and its custom resolutions live.
using System;
using System.IO;

namespace ProductPathInfo
{
    public static class ProductPathInfo
    {
        /// <summary>The running program's folder, ending with a separator.</summary>
        public static string ProductPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

        /// <summary>The custom-resolutions folder under the user's documents, created on first use.</summary>
        public static string DefaultCustomResolutionsPath
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Custom Resolutions") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
