// Stand-in for the maker's SimplesNet library: values kept under HKEY_CURRENT_USER\Software\<key>.
using System.Globalization;
using Microsoft.Win32;

namespace SimplesNet
{
    /// <summary>
    /// Reads and writes string and double values under the current user's Software key through
    /// Microsoft.Win32's Registry.
    /// </summary>
    public static class RegHelpers
    {
        public static bool ReadRegistryDouble(string key, string name, ref double value)
        {
            string text = null;
            if (!ReadRegistryString(key, name, ref text))
                return false;
            double result;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) && !double.TryParse(text, out result))
                return false;
            value = result;
            return true;
        }

        /// <summary>Answers false and sets <paramref name="value"/> to <paramref name="defaultValue"/> (when one is given) if the value is absent.</summary>
        public static bool ReadRegistryString(string key, string name, ref string value, string defaultValue = null)
        {
            using (var regKey = Registry.CurrentUser.OpenSubKey(@"Software\" + key))
            {
                var stored = regKey?.GetValue(name) as string;
                if (stored == null)
                {
                    if (defaultValue != null)
                        value = defaultValue;
                    return false;
                }
                value = stored;
                return true;
            }
        }

        public static void SaveRegistryString(string key, string name, string value)
        {
            using (var regKey = Registry.CurrentUser.CreateSubKey(@"Software\" + key))
                regKey.SetValue(name, value ?? string.Empty);
        }
    }
}
