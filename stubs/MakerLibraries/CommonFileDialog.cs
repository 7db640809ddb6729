// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: the Vista common file dialog, a folder picker.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Always shows WinForms' folder browser and ignores IsFolderPicker, unlike the library, where
    /// false picks files instead.
    /// </summary>
    public enum CommonFileDialogResult { None, Ok, Cancel }

    public abstract class CommonFileDialog
    {
        /// <summary>True only on Windows Vista or later.</summary>
        public static bool IsPlatformSupported => Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;

        public string InitialDirectory { get; set; }

        public string DefaultDirectory { get; set; }

        public string FileName { get; protected set; }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool IsFolderPicker { get; set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? DefaultDirectory ?? string.Empty })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
