// Written by hand in the shape Visual Studio generates from Resources.resx.
namespace CustomResolutionsEditor.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>The editor's strings, images and templates (Resources.resx).</summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        private static ResourceManager ResourceManager
        {
            get { return resourceManager ?? (resourceManager = new ResourceManager("CustomResolutionsEditor.Properties.Resources", typeof(Resources).Assembly)); }
        }

        private static string S(string name) { return ResourceManager.GetString(name); }

        private static Bitmap B(string name) { return (Bitmap)ResourceManager.GetObject(name); }

        internal static string Cancel { get { return S("Cancel"); } }
        internal static string Ch { get { return S("Ch"); } }
        internal static string Col { get { return S("Col"); } }
        internal static string DocumentStatistics { get { return S("DocumentStatistics"); } }
        internal static string FileFilter_all { get { return S("FileFilter_all"); } }
        internal static string FileFilter_cs { get { return S("FileFilter_cs"); } }
        internal static string FileFilter_txt { get { return S("FileFilter_txt"); } }
        internal static string FolderSelection { get { return S("FolderSelection"); } }
        internal static string Ln { get { return S("Ln"); } }
        internal static string MsgCannotProceedWithPageSetup { get { return S("MsgCannotProceedWithPageSetup"); } }
        internal static string MsgCannotProceedWithPrint { get { return S("MsgCannotProceedWithPrint"); } }
        internal static string MsgCannotProceedWithPrintPreview { get { return S("MsgCannotProceedWithPrintPreview"); } }
        internal static string MsgChangeQuestion { get { return S("MsgChangeQuestion"); } }
        internal static string MsgClickEditorSelectionLengthNone { get { return S("MsgClickEditorSelectionLengthNone"); } }
        internal static string MsgFailCreateProject { get { return S("MsgFailCreateProject"); } }
        internal static string MsgFileExists { get { return S("MsgFileExists"); } }
        internal static string MsgHeaderDownloadFile { get { return S("MsgHeaderDownloadFile"); } }
        internal static string MsgHeader_InsertSnippet { get { return S("MsgHeader_InsertSnippet"); } }
        internal static string MsgNotFound { get { return S("MsgNotFound"); } }
        internal static string MsgNotLoaded { get { return S("MsgNotLoaded"); } }
        internal static string MsgWCFNotStarted { get { return S("MsgWCFNotStarted"); } }
        internal static string Msg_InsertSnippet { get { return S("Msg_InsertSnippet"); } }
        internal static string PopupHeader_InsertSnippet { get { return S("PopupHeader_InsertSnippet"); } }
        internal static string SelectedTextStatistics { get { return S("SelectedTextStatistics"); } }
        internal static string StateID { get { return S("StateID"); } }
        internal static string StatusBarMessage_Find { get { return S("StatusBarMessage_Find"); } }
        internal static string StatusBarMessage_PastDocumentEnd { get { return S("StatusBarMessage_PastDocumentEnd"); } }
        internal static string StatusBarMessage_Ready { get { return S("StatusBarMessage_Ready"); } }
        internal static string StatusBarMessage_Replace { get { return S("StatusBarMessage_Replace"); } }
        internal static string StatusBarMessage_Search_Context_NotFound { get { return S("StatusBarMessage_Search_Context_NotFound"); } }
        internal static string StatusBarMessage_Search_Incremental { get { return S("StatusBarMessage_Search_Incremental"); } }
        internal static string StatusBarMessage_Search_Reverse { get { return S("StatusBarMessage_Search_Reverse"); } }
        internal static string TemplateHeikinAshi { get { return S("TemplateHeikinAshi"); } }
        internal static string TemplateImportAssemblyInfo { get { return S("TemplateImportAssemblyInfo"); } }
        internal static string TemplateImportCsproj { get { return S("TemplateImportCsproj"); } }
        internal static string TemplateImportSln { get { return S("TemplateImportSln"); } }
        internal static string TemplateKagi { get { return S("TemplateKagi"); } }
        internal static string TemplateLineBreak { get { return S("TemplateLineBreak"); } }
        internal static string TemplatePlugin { get { return S("TemplatePlugin"); } }
        internal static string TemplatePluginForm { get { return S("TemplatePluginForm"); } }
        internal static string TemplatePointFigure { get { return S("TemplatePointFigure"); } }
        internal static string TemplateRenko { get { return S("TemplateRenko"); } }
        internal static string TitleProduct { get { return S("TitleProduct"); } }
        internal static string UndothePasteOperation { get { return S("UndothePasteOperation"); } }

        internal static Bitmap _new { get { return B("new"); } }
        internal static Bitmap open { get { return B("open"); } }
        internal static Bitmap save { get { return B("save"); } }
        internal static Bitmap cut { get { return B("cut"); } }
        internal static Bitmap copy { get { return B("copy"); } }
        internal static Bitmap paste { get { return B("paste"); } }
        internal static Bitmap delete { get { return B("delete"); } }
        internal static Bitmap undo { get { return B("undo"); } }
        internal static Bitmap redo { get { return B("redo"); } }
        internal static Bitmap findReplace { get { return B("findReplace"); } }
        internal static Bitmap Build { get { return B("Build"); } }
        internal static Bitmap Play { get { return B("Play"); } }
        internal static Bitmap BackColor { get { return B("BackColor"); } }
        internal static Bitmap ForeColor { get { return B("ForeColor"); } }
    }
}
