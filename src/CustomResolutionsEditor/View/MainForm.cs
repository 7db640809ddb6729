/*
 * Hosts a C# source editor for writing custom resolution plug-ins, built on a SyntaxEditor
 * control, and turns it into a build-and-test workbench. Menu items, toolbar buttons (through
 * their Tag strings) and many editor events all feed into ExecuteAppAction, which carries out the
 * file, edit, outlining, search, template and compile actions. Compile saves the document, builds
 * it into a DLL with the CodeDOM C# provider, lists errors in the errors list view, hands the DLL
 * to a plug-in manager (the PluginCallBack service when Ping succeeds, otherwise a local manager)
 * and can start a testing tool on a worker thread. Window size, position and state are cached in
 * nullable fields, read lazily from the registry and written back in Dispose. The document's
 * Modified flag and the sampleFile path together decide when CheckDocument asks to save before the
 * document is replaced or the form closes.
 */
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.CSharp.Dom;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.SyntaxEditor.Addons.Xml;
using ActiproSoftware.WinUICore;
using CustomResolutionsEditor.Model;
using CustomResolutionsEditor.Properties;
using CustomResolutionsEditor.View.EditorOptions;
using CustomResolutionsManager;
using CustomResolutionsManager.Interface;
using CustomResolutionsManager.Model;
using CustomResolutionsManager.ViewModel;
using Microsoft.CSharp;
using Microsoft.WindowsAPICodePack.Dialogs;
using ProductPathInfo;
using SimplesNet;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace CustomResolutionsEditor.View
{
    public partial class MainForm : Form
    {
        #region Natives
        /// <summary>
        /// Win32 imports used after a debug launch in Compile: together they place this form behind
        /// the testing tool's window, bring that window to the front, release any mouse capture
        /// held by this thread, and flash the tool's title bar.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern void FlashWindow(IntPtr hwnd, bool bInvert);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool SetWindowPos(
             IntPtr hWnd,
             IntPtr hWndInsertAfter,
             int X,
             int Y,
             int cx,
             int cy,
             uint uFlags);
        /// <summary>
        /// Flags for SetWindowPos. FLAGS combines NOSIZE and NOMOVE, so the call changes only the
        /// z-order and ignores the zero position and size passed with it.
        /// </summary>
        const UInt32 SWP_NOSIZE = 0x0001;
        const UInt32 SWP_NOMOVE = 0x0002;
        const UInt32 SWP_NOOWNERZORDER = 0x0200;
        const UInt32 FLAGS = SWP_NOSIZE | SWP_NOMOVE;


        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool ReleaseCapture();

        #endregion

        #region Data members
        /// <summary>
        /// Captured in the constructor, which runs on the UI thread. The compile worker thread uses
        /// it to Post UI work (showing and closing the info dialog, window placement, re-enabling
        /// the form) back to that thread.
        /// </summary>
        public System.Threading.SynchronizationContext SyncContext { get; private set; }
        private const int EncryptionKey = 5800141;
        /// <summary>
        /// Static path of the shared types assembly in the product folder. The constructor adds it
        /// to the code-completion resolver and Compile adds it as a compiler reference, each only
        /// when the file exists.
        /// </summary>
        private static string CRTypesFile = Path.Combine(ProductPathInfo.ProductPathInfo.ProductPath, "CustomResolutionsTypes.dll");
        /// <summary>
        /// Null until the first Find/Replace request. ExecuteAppAction then creates it once and
        /// reuses it, so its StatusChanged handler is attached only once.
        /// </summary>
        private FindReplaceForm findReplaceForm;
        /// <summary>
        /// Template index preselected when FileNew opens MasterPlugin. The Template* actions set it
        /// to 1 through 6 just before calling FileNew, and FileNew resets it to 0 right after
        /// passing it to the dialog, so a later plain New starts at the first template.
        /// </summary>
        private int SelectedTemplateIndex
        {
            get;
            set;
        }
        /// <summary>
        /// Snippet folder under the program's project path. It is put into the resolver's snippet
        /// folders only when a language with key "C#" loads (see
        /// editor_DocumentSyntaxLanguageLoaded).
        /// </summary>
        private CodeSnippetFolder cSharpCodeSnippetFolder;
        #endregion

        #region Registry
        /// <summary>
        /// Registry section under which every window-geometry value below is read and saved.
        /// </summary>
        public static string RegMain
        {
            get
            {
                return "Custom Resolutions";
            }
        }

        /// <summary>
        /// Null until first read. The getter then loads the value once, and the setter (called from
        /// MainForm_SizeChanged while the window is Normal) replaces it, so later reads never go
        /// back to the registry.
        /// </summary>
        private int? _CREditor_Height;
        public int CREditor_Height
        {
            get
            {
                if (_CREditor_Height == null)
                {
                    // The default of 600 stands unless ReadRegistryDouble overwrites temp. The
                    // cast to int truncates, so a stored 612.9 becomes 612.
                    double temp = 600.0;
                    RegHelpers.ReadRegistryDouble(RegMain, "CREditor_Height", ref temp);
                    _CREditor_Height = (int)temp;
                }
                return _CREditor_Height.Value;
            }
            set
            {
                _CREditor_Height = value;
            }
        }

        private int? _CREditor_Width;
        public int CREditor_Width
        {
            get
            {
                if (_CREditor_Width == null)
                {
                    // The default width of 800 is used and truncated the same way as the height.
                    double temp = 800.0;
                    RegHelpers.ReadRegistryDouble(RegMain, "CREditor_Width", ref temp);
                    _CREditor_Width = (int)temp;
                }
                return _CREditor_Width.Value;
            }
            set
            {
                _CREditor_Width = value;
            }
        }

        private FormWindowState? _CREditor_WindowState;
        public FormWindowState CREditor_WindowState
        {
            get
            {
                if (_CREditor_WindowState == null)
                {
                    var temp = FormWindowState.Maximized.ToString();
                    // The stored text must be a FormWindowState name. Dispose writes only Normal
                    // or Maximized there, because Minimized is saved as Normal. Enum.Parse throws
                    // on any other text. When the read returns false, the Maximized default is
                    // used.
                    if (RegHelpers.ReadRegistryString(RegMain, "CREditor_WindowState", ref temp))
                    {
                        _CREditor_WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), temp);
                    }
                    else
                    {
                        _CREditor_WindowState = FormWindowState.Maximized;
                    }
                }
                return _CREditor_WindowState.Value;
            }
            set
            {
                _CREditor_WindowState = value;
            }
        }

        private int? _CREditor_Top;
        public int CREditor_Top
        {
            get
            {
                // The default top centres a window of the current height on the primary screen. It
                // is computed on every read because it is also the fallback when the saved point
                // lies on no screen.
                var defTopPosition = UIHelper.GetDefaultTopPosition(Screen.PrimaryScreen, CREditor_Height, PositionY.Center);
                if (_CREditor_Top == null)
                {
                    var temp = defTopPosition;
                    RegHelpers.ReadRegistryDouble(RegMain, "CREditor_Top", ref temp);
                    _CREditor_Top = (int)temp;
                }
                // Left is loaded here too because the on-screen test below needs both coordinates.
                // CREditor_Left does the mirror-image load, so whichever getter runs first fills
                // both caches.
                if (_CREditor_Left == null)
                {
                    var temp = UIHelper.GetDefaultLeftPosition(Screen.PrimaryScreen, CREditor_Width, PositionX.Center);
                    RegHelpers.ReadRegistryDouble(RegMain, "CREditor_Left", ref temp);
                    _CREditor_Left = (int)temp;
                }
                // If no screen's working area contains the saved top-left corner, only Top is
                // reset to its default here, and Left is reset by its own getter. Example: a
                // window saved at Left -1800 on a monitor that is no longer attached fails the
                // test. It is then centred vertically on the primary screen here, and
                // CREditor_Left centres it horizontally.
                if (!Screen.AllScreens.Any(s => s.WorkingArea.Contains(_CREditor_Left.Value, _CREditor_Top.Value)))
                {
                    _CREditor_Top = (int)defTopPosition;
                }
                return _CREditor_Top.Value;
            }
            set
            {
                _CREditor_Top = value;
            }
        }

        private int? _CREditor_Left;
        public int CREditor_Left
        {
            get
            {
                // Mirror of CREditor_Top: it loads both cached coordinates if needed, then falls
                // back to the centred default left when the saved corner lies on no screen's
                // working area.
                var defLeftPosition = UIHelper.GetDefaultLeftPosition(Screen.PrimaryScreen, CREditor_Width, PositionX.Center);
                if (_CREditor_Top == null)
                {
                    var temp = UIHelper.GetDefaultTopPosition(Screen.PrimaryScreen, CREditor_Height, PositionY.Center);
                    RegHelpers.ReadRegistryDouble(RegMain, "CREditor_Top", ref temp);
                    _CREditor_Top = (int)temp;
                }
                if (_CREditor_Left == null)
                {
                    var temp = defLeftPosition;
                    RegHelpers.ReadRegistryDouble(RegMain, "CREditor_Left", ref temp);
                    _CREditor_Left = (int)temp;
                }
                if (!Screen.AllScreens.Any(s => s.WorkingArea.Contains(_CREditor_Left.Value, _CREditor_Top.Value)))
                {
                    _CREditor_Left = (int)defLeftPosition;
                }
                return _CREditor_Left.Value;
            }
            set
            {
                _CREditor_Left = value;
            }
        }
        #endregion

        public MainForm()
        {
            // The designer layout must exist before InitializeCustomComponent, which replaces
            // images and sizes on the menu and toolbar items the designer created.
            InitializeComponent();
            InitializeCustomComponent();
            // Export stays disabled until a real file is opened or saved. FileOpen, FileSaveQuiet
            // (for any path other than sampleFile) and OpenFileService enable it again.
            tsExportVS2010.Enabled = false;
            tsExportVS2010Express.Enabled = false;
            fileExportMenuItem.Enabled = false;
            fileExportExpressMenuItem.Enabled = false;
     
            // The geometry comes from the lazily loaded registry properties. Top and Left are read
            // after Height and Width because their defaults centre a window of that size.
            this.Height = CREditor_Height;
            this.Width = CREditor_Width;

            this.Top = CREditor_Top;
            this.Left = CREditor_Left;

            this.WindowState = CREditor_WindowState;


            SyncContext = SynchronizationContext.Current;

            // Filename is set to sampleFile even when that file does not exist. FileSave and
            // CheckDocument treat text held under this path as an unsaved scratch document that
            // still needs a real name.
            editor.Document.Filename = sampleFile;
            if (File.Exists(sampleFile))
            {
                DateTime now = DateTime.Now;
                editor.Document.LoadFile(sampleFile);
                Trace.WriteLine("Document loaded in " + (DateTime.Now - now).ToString());
            }

            // Names the UI thread only when it has no name yet. A thread's name can be set only
            // once, so an existing name is left alone.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "User Interface";



            cSharpCodeSnippetFolder = new CodeSnippetFolder("C#", Program.ProjectPath + @"Snippets\C#");

            // Start the semantic parser service
            SemanticParserService.Start();
            // The resolver caches under the program's project path, and every assembly already
            // loaded in the AppDomain becomes an external reference for code completion. Dispose
            // later prunes this cache and disposes the resolver.
            dotNetProjectResolver.CachePath = Program.ProjectPath + "Cache\\";
            dotNetProjectResolver.AddAllAssembliesInAppDomainAsExternalReferences();
            // The shared types DLL is optional for completion. A load failure or a missing file
            // only shows a message, and the editor still opens.
            if (File.Exists(CRTypesFile))
            {
                Assembly ass = null;
                try
                {
                    ass = Assembly.LoadFile(CRTypesFile);
                    dotNetProjectResolver.AddExternalReference(ass);
                }
                catch (Exception)
                {
                    MessageBox.Show(String.Format(Resources.MsgNotLoaded, "CustomResolutionsTypes.dll"));
                }
            }
            else
            {
                MessageBox.Show(String.Format(Resources.MsgNotFound, "CustomResolutionsTypes.dll"));
            }
            // The language is set only after the resolver is configured.
            // editor_DocumentSyntaxLanguageLoaded hands that resolver to the document as
            // LanguageData for .NET languages.
            editor.Document.Language = new CSharpSyntaxLanguage();

            // The outline tree and the member list built in editor_TriggerActivated share this
            // image list, so image indexes mean the same thing in both.
            documentOutlineTreeView.ImageList = SyntaxEditor.ReflectionImageList;

            // The form is created only so LoadStyles can apply the saved highlighting styles to
            // the editor. It is not shown here.
            var editorOptionsForm = new EditorOptionsForm(editor);
            editorOptionsForm.LoadStyles();
        }

        /// <summary>
        /// Instance field initializers run before the constructor body, so findReplaceOptions, the
        /// resolver and sampleFile are ready by the time the constructor uses them.
        /// </summary>
        private FindReplaceOptions findReplaceOptions = new FindReplaceOptions();
        private DotNetProjectResolver dotNetProjectResolver = new DotNetProjectResolver();
        /// <summary>
        /// Scratch file the editor starts on. FileSave treats it as untitled and asks for a name,
        /// and FileNew deletes it once a real project file exists.
        /// </summary>
        private string sampleFile = Path.Combine(Program.ProjectPath, "Plugin.cs");

        protected override void Dispose(bool disposing)
        {
            // Stops the semantic parser service and releases the resolver, then saves the
            // geometry. A minimized window is stored as Normal so the next start never opens
            // minimized.
            if (disposing)
            {
                // Stop the semantic parser service
                SemanticParserService.Stop();

                // The cache is pruned before Dispose, while the resolver can still run.
                dotNetProjectResolver.PruneCache();
                // Stop the background resource loader
                dotNetProjectResolver.Dispose();

                RegHelpers.SaveRegistryString(RegMain, "CREditor_Height", CREditor_Height.ToString());
                RegHelpers.SaveRegistryString(RegMain, "CREditor_Width", CREditor_Width.ToString());
                RegHelpers.SaveRegistryString(RegMain, "CREditor_WindowState", (WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState).ToString());
                // Top and Left go through their getters, so a position that lies on no screen is
                // saved as the centred default instead.
                RegHelpers.SaveRegistryString(RegMain, "CREditor_Top", CREditor_Top.ToString());
                RegHelpers.SaveRegistryString(RegMain, "CREditor_Left", CREditor_Left.ToString());
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves the caret to the outline entry's navigation offset and focuses the editor. Each
        /// tree node's Tag is cast to IAstNode, and the cast throws if the Tag holds anything else.
        /// </summary>
        private void documentOutlineTreeView_DoubleClick(object sender, EventArgs e)
        {
            if (documentOutlineTreeView.SelectedNode != null)
            {
                // The node is expanded before navigating so its children become visible in the
                // tree.
                documentOutlineTreeView.SelectedNode.Expand();

                IAstNode node = (IAstNode)documentOutlineTreeView.SelectedNode.Tag;

                editor.Caret.Offset = node.NavigationOffset;

                editor.Focus();
            }
        }

        /// <summary>
        /// Menu handlers like this one only forward an AppAction to ExecuteAppAction, so all of
        /// their behaviour lives in that switch.
        /// </summary>
        private void editCapitalizeMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditCapitalize);
        }

        private void editClearBookmarksMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditClearBookmarks);
        }

        private void editCommentSelectionMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditCommentSelection);
        }

        private void editConvertSpacesToTabsMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditConvertSpacesToTabs);
        }

        private void editConvertTabsToSpacesMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditConvertTabsToSpaces);
        }

        private void editCopyAndAppendMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditCopyAndAppend);
        }

        private void editCopyMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditCopy);
        }

        private void editCutAndAppendMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditCutAndAppend);
        }

        private void editCutMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditCut);
        }

        private void editDeleteBlankLinesMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditDeleteBlankLines);
        }

        private void editDeleteHorizontalWhitespaceMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditDeleteHorizontalWhitespace);
        }

        private void editDeleteLineMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditDeleteLine);
        }

        private void editDeleteMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditDelete);
        }

        private void editSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            // Select All acts directly on the selected view; AppAction has no member for it.
            this.editor.SelectedView.Selection.SelectAll();
        }

        private void editDuplicateLineMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditDuplicateLine);
        }

        private void editEnableBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditEnableBookmark);
        }

        private void editHighlightCurrentLineMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles current-line highlighting directly on the editor, with no AppAction.
            this.editor.CurrentLineHighlightingVisible = !this.editor.CurrentLineHighlightingVisible;
        }

        private void editIndentMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditIndent);
        }

        private void editInsertCodeSnippetMenuItem_Click(object sender, EventArgs e)
        {
            // Show the IntelliPrompt insert snippet list...this will show nothing if the language doesn't support snippets
            if (this.editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptCodeSnippetsSupported)
            {
                // Returns when the popup was shown. Otherwise, and also when the language lacks
                // snippet support, execution falls through to the information message.
                if (this.editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptInsertSnippetPopup(this.editor, Resources.PopupHeader_InsertSnippet, CodeSnippetTypes.Expansion))
                    return;
            }

            // Show a message box
            MessageBox.Show(this, Resources.Msg_InsertSnippet, Resources.MsgHeader_InsertSnippet, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void editInsertFileAsTextMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditInsertFile);
        }

        private void editMakeLowercaseMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditMakeLowercase);
        }

        private void editMakeUppercaseMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditMakeUppercase);
        }

        private void editMarkLineModificationsMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles modification marking directly on the document; the designer turns it on at
            // start-up.
            this.editor.Document.LineModificationMarkingEnabled = !this.editor.Document.LineModificationMarkingEnabled;
        }

        private void editNextBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditNextBookmark);
        }

        private void editOutdentMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditOutdent);
        }

        private void editPasteMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditPaste);
        }

        private void editPreviousBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditPreviousBookmark);
        }

        private void editRedoMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditRedo);
        }

        private void editShowColumnGuideMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void editTabifySelectedLinesMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditTabifySelectedLines);
        }

        private void editToggleBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditToggleBookmark);
        }

        private void editToggleCaseMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditToggleCase);
        }

        private void editTransposeCharactersMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditTransposeCharacters);
        }

        private void editTransposeLinesMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditTransposeLines);
        }

        private void editTransposeWordsMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditTransposeWords);
        }

        private void editTrimTrailingWhitespaceMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditTrimTrailingWhitespace);
        }

        private void editUncommentSelectionMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditUncommentSelection);
        }

        private void editUndoMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditUndo);
        }

        private void editUntabifySelectedLinesMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.EditUntabifySelectedLines);
        }

        /// <summary>
        /// Jumps to an error. Rows filled by UpdateErrorsList and Compile carry a TextRange in Tag.
        /// The single row added for a manager-service error has no Tag, so double-clicking that row
        /// does nothing.
        /// </summary>
        private void errorsListView_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.errorsListView.SelectedItems.Count == 0)
                return;

            ListViewItem item = this.errorsListView.SelectedItems[0];
            if (item.Tag != null)
            {
                TextRange textRange = (TextRange)item.Tag;
                // Selecting the stored range also moves the caret there. Focus is then returned to
                // the editor so typing continues at the error.
                this.editor.SelectedView.Selection.SelectRange(textRange);
                this.editor.Focus();
            }
        }

        private void fileExitMenuItem_Click(object sender, EventArgs e)
        {
            // Close goes through OnClosing, which asks about unsaved changes and can cancel the
            // close.
            this.Close();
        }

        private void fileNewMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FileNew);
        }
        private void fileOpenMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FileOpen);
        }
        #region Path
        /// <summary>
        /// Asks for a folder. It returns true with the chosen folder in path. On cancel path
        /// becomes empty and the result is false, so the caller's starting folder is lost either
        /// way.
        /// </summary>
        public static bool GetPathDialog(ref string path)
        {
            bool result = false;
            // Uses the native folder picker when the platform offers it; otherwise an open-file
            // dialog stands in as a folder picker.
            if (CommonFileDialog.IsPlatformSupported)
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog { IsFolderPicker = true };
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // A non-blank starting path seeds both the initial and the default directory,
                    // so the picker opens there.
                    dialog.InitialDirectory = path;
                    dialog.DefaultDirectory = path;
                }


                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    path = dialog.FileName;
                    result = true;
                }
                else
                {
                    path = string.Empty;
                }
            }
            else
            {
                OpenFileDialog dialog = new OpenFileDialog { CheckFileExists = false };
                if (!string.IsNullOrWhiteSpace(path))
                {
                    dialog.InitialDirectory = path;
                }
                // With ValidateNames and CheckFileExists off, the placeholder name from
                // Resources.FolderSelection can be accepted in any existing folder.
                // CheckPathExists still requires the folder itself to exist.
                dialog.ValidateNames = false;
                dialog.CheckFileExists = false;
                dialog.CheckPathExists = true;
                dialog.FileName = Properties.Resources.FolderSelection;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the folder part of the returned name is kept. Accepting the placeholder
                    // inside C:\Work returns C:\Work plus that name, and GetDirectoryName yields
                    // C:\Work.
                    path = Path.GetDirectoryName(dialog.FileName);
                    result = true;
                }
                else
                {
                    path = string.Empty;
                }
            }
            return result;
        }
        #endregion


        private void fileExportMenuItem_Click(object sender, EventArgs e)
        {
            // The toolbar export buttons are wired to these two handlers as well, so both routes
            // run ExportToVS.
            ExportToVS(false);
        }

        private void fileExportExpressMenuItem_Click(object sender, EventArgs e)
        {
            ExportToVS(true);
        }

        /// <summary>
        /// Writes a solution containing one project, with the current editor text as Plugin.cs,
        /// into a new folder under the chosen base folder, then opens the solution file with its
        /// associated program. isExpress changes only the product string written into the solution
        /// template.
        /// </summary>
        private void ExportToVS(bool isExpress)
        {
            // The folder dialog starts in the user's personal documents folder; nothing happens if
            // it is cancelled.
            var baseDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (GetPathDialog(ref baseDir))
            {
                // The folder name comes from the text between the first "namespace" and the first
                // "{" after it. The offset of 9 is the length of "namespace".
                int startIndex = editor.Text.IndexOf("namespace");
                int endIndex = -1;

                // Fallback project name used when the text contains no "namespace": a fixed prefix
                // followed by the current tick count, so each fallback name differs.
                string CRid = string.Format("CustomReslution{0}", DateTime.Now.Ticks);
                string projectName = CRid;
                if (startIndex > -1)

                {
                    // Example: for "namespace  MyRenko" followed by a line break and "{", the
                    // start lands just after the keyword, the end at "{", and the text between
                    // trims to "MyRenko".
                    startIndex += 9;
                    endIndex = editor.Text.IndexOf("{", startIndex);
                    projectName = editor.Text.Substring(startIndex, endIndex - startIndex).Trim(new char[] { ' ', '\r', '\n', '\t' });
                }

                // Only the outer folder gets a numeric suffix. If MyRenko exists, the folder
                // becomes MyRenko1, then MyRenko2, and so on. The .sln, the project subfolder and
                // the .csproj inside keep the plain project name.
                int xi = 1;
                string CRname = projectName;
                while (Directory.Exists(Path.Combine(baseDir, CRname)))
                {
                    CRname = string.Format("{0}{1}", projectName, xi);
                    xi++;
                }
                // guid is the project GUID. It is written into both the solution and the .csproj
                // so the solution's project entry matches the project file. The solution's own
                // GUID and the assembly GUID are separate fresh values.
                var guid = Guid.NewGuid().ToString();
                bool ok = true;
                try
                {
                    Directory.CreateDirectory(Path.Combine(baseDir, CRname));
                    // Every folder and file created here is passed to FileHelper.GrantAccess right
                    // after it is written.
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname));
                    // The templates use {0}..{3} markers filled by String.Replace rather than
                    // string.Format, so other braces in the template text are left untouched.
                    string sln = (Resources.TemplateImportSln.Replace("{0}", Guid.NewGuid().ToString().ToUpperInvariant()).Replace("{1}", projectName).Replace("{2}", guid.ToUpperInvariant()).Replace("{3}", isExpress ? "Visual C# Express 2010" : "Visual Studio 2010"));
                    File.WriteAllText(Path.Combine(baseDir, CRname, string.Format("{0}.sln", projectName)), sln);
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname, string.Format("{0}.sln", projectName)));

                    Directory.CreateDirectory(Path.Combine(baseDir, CRname, projectName));
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname, projectName));
                    // The .csproj template receives the project GUID, the project name, the
                    // product folder, the path of CRUtility.exe in that folder, and the folder of
                    // the document being edited.
                    string csproj = Resources.TemplateImportCsproj.Replace("{0}", guid.ToUpperInvariant()).Replace("{1}", projectName).Replace("{2}", ProductPathInfo.ProductPathInfo.ProductPath).Replace("{3}", string.Format(@"{0}CRUtility.exe",ProductPathInfo.ProductPathInfo.ProductPath)).Replace("{4}", Path.GetDirectoryName(editor.Document.Filename));
                    File.WriteAllText(Path.Combine(baseDir, CRname, projectName, string.Format("{0}.csproj", projectName)), csproj);
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname, projectName, string.Format("{0}.csproj", projectName)));

                    // The project source is the editor's current text, not the file on disk, so
                    // unsaved edits are exported too.
                    File.WriteAllText(Path.Combine(baseDir, CRname, projectName, "Plugin.cs"), editor.Text);
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname, projectName, "Plugin.cs"));

                    Directory.CreateDirectory(Path.Combine(baseDir, CRname, projectName, "Properties"));
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname, projectName, "Properties"));
                    // AssemblyInfo gets the project name and yet another new GUID.
                    string assemblyInfo = Resources.TemplateImportAssemblyInfo.Replace("{0}", projectName).Replace("{1}", Guid.NewGuid().ToString());
                    File.WriteAllText(Path.Combine(baseDir, CRname, projectName, @"Properties\AssemblyInfo.cs"), assemblyInfo);
                    FileHelper.GrantAccess(Path.Combine(baseDir, CRname, projectName, @"Properties\AssemblyInfo.cs"));


                }
                catch (Exception ex)
                {
                    // Any failure while writing marks the export as failed and shows the message
                    // with its stack trace. The half-built folder is then deleted below instead of
                    // being opened.
                    Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                    ok = false;
                    MessageBox.Show(string.Format("{0}\r{1}", ex.Message, ex.StackTrace), "Export Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (ok)
                {
                    try
                    {
                        Process importPluginInVS = new System.Diagnostics.Process();
                        // Starting the .sln path lets the shell open it with whatever program is
                        // associated with solution files. A failure to start is only traced.
                        importPluginInVS.StartInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(baseDir, CRname, string.Format("{0}.sln", projectName)));
                        importPluginInVS.Start();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                    }
                }
                else
                {
                    try
                    {
                        // Removes the whole CRname folder recursively; a failure here is only
                        // traced.
                        Directory.Delete(Path.Combine(baseDir, CRname), true);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                    }
                }
            }
        }

        private void filePageSetupMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FilePageSetup);
        }

        private void filePrintMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FilePrint);
        }

        private void filePrintPreviewMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FilePrintPreview);
        }

        private void fileSaveMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FileSave);
        }

        private void fileSaveAsHtmlMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FileSaveAsHtml);
        }

        private void fileSaveAsRtfMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.FileSaveAsRtf);
        }

        /// <summary>
        /// Maps find/replace progress to the status bar: the find text for Find, find and replace
        /// texts for Replace, and fixed messages for passing the document end and for Ready.
        /// </summary>
        private void findReplaceForm_StatusChanged(object sender, FindReplaceStatusChangeEventArgs e)
        {
            switch (e.ChangeType)
            {
                case FindReplaceStatusChangeType.Find:
                    this.SetStatusMessage(String.Format(Resources.StatusBarMessage_Find, e.Options.FindText));
                    break;

                case FindReplaceStatusChangeType.FindPastDocumentEnd:
                    this.SetStatusMessage(Resources.StatusBarMessage_PastDocumentEnd);
                    break;

                case FindReplaceStatusChangeType.Ready:
                    this.SetStatusMessage(Resources.StatusBarMessage_Ready);
                    break;

                case FindReplaceStatusChangeType.Replace:
                    this.SetStatusMessage(String.Format(Resources.StatusBarMessage_Replace, e.Options.FindText, e.Options.ReplaceText));
                    break;
            }
        }

        private void helpContentsMenuItem_Click(object sender, System.EventArgs e)
        {
            // The about box is shown modally and has no owner set.
            new AboutForm().ShowDialog();
        }

        private void outliningHideSelectionMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningHideSelection);
        }

        private void outliningStartAutomaticOutliningMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningStartAutomaticOutlining);
        }

        private void outliningStopHidingCurrentMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningStopHidingCurrent);
        }

        private void outliningStopOutliningMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningStopOutlining);
        }

        private void outliningToggleAllOutliningMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningToggleAllOutlining);
        }

        private void outliningToggleOutliningExpansionMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.OutliningToggleOutliningExpansion);
        }

        private void searchFindMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.SearchFindReplace);
        }

        private void searchGoToLineMenuItem_Click(object sender, EventArgs e)
        {
            // Go To Line runs modally with this form as owner and acts on the editor it receives.
            new GoToLineForm(this.editor).ShowDialog(this);
        }

        private void searchIncrementalSearchMenuItem_Click(object sender, EventArgs e)
        {
            // Forward incremental search; the reverse variant below passes true to search upward.
            this.editor.SelectedView.FindReplace.IncrementalSearch.PerformSearch(false);
        }

        private void searchReverseIncrementalSearchMenuItem_Click(object sender, EventArgs e)
        {
            this.editor.SelectedView.FindReplace.IncrementalSearch.PerformSearch(true);
        }

        /// <summary>
        /// Runs for the items of the post-paste smart tag menu built in
        /// editor_IntelliPromptSmartTagClicked. It recognises the undo item only by its text
        /// matching Resources.UndothePasteOperation, so the menu and this check must use the same
        /// resource string. Any other item does nothing.
        /// </summary>
        private void smartTagContextMenuItem_Click(object sender, System.EventArgs e)
        {
            OwnerDrawMenuItem menuItem = (OwnerDrawMenuItem)sender;
            if (menuItem.Text.Equals(Resources.UndothePasteOperation))
            {
                this.editor.Document.UndoRedo.Undo();
            }
        }

        /// <summary>
        /// Same Tag-to-AppAction dispatch as TSButtonsClick, for a classic ToolBar. Enum.Parse
        /// throws if a Tag string names no AppAction member.
        /// </summary>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag != null)
            {
                AppAction action = (AppAction)Enum.Parse(typeof(AppAction), e.Button.Tag.ToString());
                this.ExecuteAppAction(action);
            }
        }

        private void toolsHighlightingStyleEditorMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ExecuteAppAction(AppAction.ToolsHighlightingStyleEditor);
        }

        private void toolsSpellCheckMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.ToolsSpellCheck);
        }

        private void toolsTextStatisticsMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.ToolsTextStatistics);
        }

        private void windowNoSplitsMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.WindowNoSplits);
        }

        private void windowSplitFourWayMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.WindowSplitFourWay);
        }

        private void windowSplitHorizontallyMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.WindowSplitHorizontally);
        }

        private void windowSplitVerticallyMenuItem_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.WindowSplitVertically);
        }

        private void editor_AutoReplacePerformed(object sender, AutoReplaceEventArgs e)
        {
            this.WriteLine("AutoReplacePerformed: " + e.ToString());
        }

        private void editor_CodeSnippetActivating(object sender, CodeSnippetEventArgs e)
        {
            this.WriteLine("CodeSnippetActivating: " + e.ToString());
        }

        private void editor_CodeSnippetDeactivated(object sender, CodeSnippetEventArgs e)
        {
            this.WriteLine("CodeSnippetDeactivated: " + e.ToString());
        }

        private void editor_CodeSnippetFieldActivated(object sender, CodeSnippetFieldEventArgs e)
        {
            this.WriteLine("CodeSnippetFieldActivated: " + e.ToString());
        }

        private void editor_CodeSnippetFieldDeactivating(object sender, CodeSnippetFieldEventArgs e)
        {
            this.WriteLine("CodeSnippetFieldDeactivating: " + e.ToString());
        }

        private void editor_CodeSnippetFieldModified(object sender, CodeSnippetFieldEventArgs e)
        {
            this.WriteLine("CodeSnippetFieldModified: " + e.ToString());
        }

        private void editor_ContextMenuRequested(object sender, ContextMenuRequestEventArgs e)
        {
            this.WriteLine("ContextMenuRequested: " + e.MenuLocation);
        }

        private void editor_CutCopyDrag(object sender, CutCopyDragEventArgs e)
        {
        }

        private void editor_DocumentIndicatorAdded(object sender, IndicatorEventArgs e)
        {
        }

        private void editor_DocumentIndicatorRemoved(object sender, IndicatorEventArgs e)
        {
        }

        private void editor_DocumentIndicatorResized(object sender, IndicatorEventArgs e)
        {
        }

        private void editor_DocumentModifiedChanged(object sender, EventArgs e)
        {
            this.WriteLine("DocumentModifiedChanged: Modified=" + editor.Document.Modified);
        }

        /// <summary>
        /// Attaches language data whenever the document's language loads. .NET languages share the
        /// one resolver (with the C# snippet folder only for key "C#"), XML gets a new schema
        /// resolver, and anything else gets none.
        /// </summary>
        private void editor_DocumentSyntaxLanguageLoaded(object sender, SyntaxLanguageEventArgs e)
        {
            // Set the language data
            if (e.Language is DotNetSyntaxLanguage)
            {
                // Clearing first keeps the C# folder from being added twice when a C# language
                // loads again.
                this.dotNetProjectResolver.CodeSnippetFolders.Clear();
                if (e.Language.Key == "C#")
                    this.dotNetProjectResolver.CodeSnippetFolders.Add(this.cSharpCodeSnippetFolder);
                editor.Document.LanguageData = this.dotNetProjectResolver;
            }
            else if (e.Language is XmlSyntaxLanguage)
            {
                editor.Document.LanguageData = new XmlSchemaResolver();
            }
            else
            {
                editor.Document.LanguageData = null;
            }
        }

        private void editor_DocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the menu and toolbar undo/redo items in step with the document. It acts only when
        /// an enabled state actually changed, not on every edit.
        /// </summary>
        private void editor_DocumentUndoRedoStateChanged(object sender, ActiproSoftware.SyntaxEditor.UndoRedoStateChangedEventArgs e)
        {
            if (e.EnabledStatesChanged)
            {
                this.editUndoMenuItem.Enabled = this.editor.Document.UndoRedo.CanUndo;
                this.tsEditUndo.Enabled = this.editor.Document.UndoRedo.CanUndo;
                this.editRedoMenuItem.Enabled = this.editor.Document.UndoRedo.CanRedo;
                this.tsEditRedo.Enabled = this.editor.Document.UndoRedo.CanRedo;
            }
        }

        private void editor_IncrementalSearch(object sender, ActiproSoftware.SyntaxEditor.IncrementalSearchEventArgs e)
        {
            // Deactivate restores the Ready message. Activate and Search rebuild the status text,
            // and other event types leave the status bar unchanged.
            switch (e.EventType)
            {
                case IncrementalSearchEventType.Deactivate:
                    this.SetStatusMessage(Resources.StatusBarMessage_Ready);
                    break;

                case IncrementalSearchEventType.Activate:
                case IncrementalSearchEventType.Search:
                    // An empty find text or at least one match counts as success; otherwise the
                    // not-found text is appended. Example: searching upward for "abc" with matches
                    // shows the reverse label, then the incremental label, then abc.
                    if ((this.editor.SelectedView.FindReplace.IncrementalSearch.FindText.Length == 0) || (e.ResultSet.Count > 0))
                    {
                        string statusText = String.Format("{0} {1}", Resources.StatusBarMessage_Search_Incremental, this.editor.SelectedView.FindReplace.IncrementalSearch.FindText);
                        if (this.editor.SelectedView.FindReplace.IncrementalSearch.SearchUp)
                            statusText = String.Format("{0} {1}", Resources.StatusBarMessage_Search_Reverse, statusText);
                        this.SetStatusMessage(statusText);
                    }
                    else
                    {
                        string statusText = String.Format("{0} {1} {2}", Resources.StatusBarMessage_Search_Incremental, this.editor.SelectedView.FindReplace.IncrementalSearch.FindText, Resources.StatusBarMessage_Search_Context_NotFound);
                        if (this.editor.SelectedView.FindReplace.IncrementalSearch.SearchUp)
                            statusText = String.Format("{0} {1}", Resources.StatusBarMessage_Search_Reverse, statusText);
                        this.SetStatusMessage(statusText);
                    }
                    break;
            }
        }

        private void editor_IntelliPromptMemberListClosing(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
                this.WriteLine("IntelliPromptMemberListClosing: (Cancelled)");
            else
                this.WriteLine("IntelliPromptMemberListClosing: Perform auto-complete for " + this.editor.IntelliPrompt.MemberList.SelectedItem.Text);
        }

        private void editor_IntelliPromptMemberListSelectedItemChanged(object sender, EventArgs e)
        {
            if (this.editor.IntelliPrompt.MemberList.SelectedItem != null)
                this.WriteLine("IntelliPromptMemberListSelectedItemChanged: " + this.editor.IntelliPrompt.MemberList.SelectedItem.Text);
            else
                this.WriteLine("IntelliPromptMemberListSelectedItemChanged: (None)");
        }

        private void editor_IntelliPromptSmartTagClicked(object sender, EventArgs e)
        {
            this.WriteLine("IntelliPromptSmartTagClicked: " + this.editor.IntelliPrompt.SmartTag.ActiveSmartTag.Key);
            // Only the "Paste" smart tag (added in editor_PasteDragDrop) gets a menu; any other
            // tag is simply hidden below.
            var menuItem = this.editor.IntelliPrompt.SmartTag.ActiveSmartTag.Key;
            switch (menuItem)
            {

                case ("Paste"):
                    // Paste post operation
                    OwnerDrawContextMenu contextMenu =
                                new OwnerDrawContextMenu(
                                    new MenuItem[]{
                                         new OwnerDrawMenuItem(
                                             Resources.UndothePasteOperation, 9,  new EventHandler(this.smartTagContextMenuItem_Click),
                                             Shortcut.CtrlZ, this.editor.IntelliPrompt.SmartTag.ActiveSmartTag),
                                          new OwnerDrawMenuItem(
                                             "-"),
                                         new OwnerDrawMenuItem(
                                             Resources.Cancel)});
                    // The menu opens at the bottom-left corner of the smart tag's bounds,
                    // converted to editor client coordinates. The undo item carries Ctrl+Z as its
                    // shortcut.
                    contextMenu.Show(this.editor, this.editor.PointToClient(new Point(this.editor.IntelliPrompt.SmartTag.Bounds.Left, this.editor.IntelliPrompt.SmartTag.Bounds.Bottom)));

                    break;
                default:
                    break;
            }

            // The smart tag is hidden on every path, so it disappears once clicked whether or not
            // a menu was shown.
            this.editor.IntelliPrompt.SmartTag.Hide();
        }

        private void editor_KeyTyped(object sender, KeyTypedEventArgs e)
        {
        }

        /// <summary>
        /// Shows hard-coded parameter info when "(" is typed right after the word Invalidate.
        /// </summary>
        private void editor_KeyTyping(object sender, KeyTypingEventArgs e)
        {
            if (e.KeyChar == '(')
            {
                int currentOffset = this.editor.SelectedView.Selection.EndOffset;
                TextStream tokenStream = this.editor.Document.GetTextStream(currentOffset);

                // 10 is the length of "Invalidate", and the offset check keeps GetSubstring from
                // starting before the document. The token at the caret must belong to a dynamic
                // language keyed "C#".
                if ((tokenStream.Token.Language is DynamicSyntaxLanguage) && tokenStream.Token.Language.Key == "C#" && currentOffset >= 10 && this.editor.Document.GetSubstring(currentOffset - 10, 10) == "Invalidate")
                {
                    // Clearing first means the two overload entries replace any earlier info
                    // instead of adding to it.
                    this.editor.IntelliPrompt.ParameterInfo.Info.Clear();
                    this.editor.IntelliPrompt.ParameterInfo.Info.Add("void <b>Control.Invalidate</b>()<br/>Invalidates the entire surface of the control and causes the control to be redrawn.");
                    this.editor.IntelliPrompt.ParameterInfo.Info.Add("void Control.Invalidate(<b>System.Drawing.Rectangle rc</b>, bool invalidateChildren)<br/><b>rc:</b> A System.Drawing.Rectangle object that represents the region to invalidate.");
                    // The tip is anchored at the start of the word Invalidate, ten characters
                    // before the caret.
                    this.editor.IntelliPrompt.ParameterInfo.Show(currentOffset - 10);
                }
            }
        }

        private void editor_OverwriteModeChanged(object sender, EventArgs e)
        {
            this.WriteLine("OverwriteModeChanged: " + (this.editor.OverwriteMode ? "Overwrite" : "Insert") + " mode");
        }

        /// <summary>
        /// Adjusts pasted or dropped content before insertion: dropped files become their path text
        /// or an activated code snippet, and a plain paste gets an undo smart tag.
        /// </summary>
        private void editor_PasteDragDrop(object sender, PasteDragDropEventArgs e)
        {
            if (e.Text == null)
            {
                this.WriteLine("PasteDragDrop: " + e.Source);
            }
            if (e.DataObject.GetDataPresent(DataFormats.FileDrop))
            {
                // Handle files being dropped from Windows Explorer
                object fileArray = e.DataObject.GetData(DataFormats.FileDrop);
                // Only the first of several dropped files is considered. Unless it is handled as a
                // snippet below, its path becomes the text to insert.
                if ((fileArray is string[]) && (((string[])fileArray).Length > 0))
                {
                    string fileName = ((string[])fileArray)[0];
                    // A dropped .snippet file (extension compared case-insensitively) is loaded.
                    // When it holds any snippets, the inserted text is emptied, the caret moves to
                    // the drop point and the first snippet is activated there.
                    if ((e.Source == PasteDragDropSource.DragDrop) && (Path.GetExtension(fileName).ToLower() == ".snippet"))
                    {
                        // Handle dropping a code snippet file
                        CodeSnippet[] codeSnippets = CodeSnippet.LoadFromXml(fileName);
                        if (codeSnippets.Length > 0)
                        {
                            e.Text = String.Empty;

                            // Map the drop point to the proper offset on this View and set the caret there
                            this.editor.Caret.Offset = editor.SelectedView.LocationToOffset(editor.PointToClient(new Point(e.DragEventArgs.X, e.DragEventArgs.Y)), LocationToPositionAlgorithm.CharacterBounds);

                            // Returning here skips both the path insertion and the paste smart
                            // tag.
                            this.editor.IntelliPrompt.CodeSnippets.Activate(codeSnippets[0]);
                            return;
                        }
                    }

                    // Standard behavior
                    e.Text = fileName;
                }
            }

            // After a paste with non-null text, and with the caret past offset 0, a "Paste" smart
            // tag is added over the text length just before the caret. With the caret at 40 and 12
            // characters of text, the range is 28 to 40, clamped so it never starts below 0.
            if ((e.Source == PasteDragDropSource.Paste) && (this.editor.Caret.Offset > 0) && (e.Text != null))
            {
                // Add a smart tag so the user can undo the paste operation 
                this.editor.IntelliPrompt.SmartTag.Add(new SmartTag("Paste",
                    VisualLibrary.DpiAwareImage.ImageByImageCode("Paste_24").BitmapSrc,
                    "Options for <b>post-paste</b> operations."),
                        new TextRange(Math.Max(0, editor.Caret.Offset - e.Text.Length), editor.Caret.Offset));

            }
        }

        private void editor_SelectedViewChanged(object sender, EventArgs e)
        {
            this.WriteLine("SelectedViewChanged");
        }

        private void editor_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // Position panel: line, display column and character of the caret, separated by tabs,
            // with localized labels.
            positionPanel.Text = string.Format("{0} {1}\t{2} {3}\t{4} {5}", Resources.Ln, e.DisplayCaretDocumentPosition.Line, Resources.Col, e.DisplayCaretCharacterColumn, Resources.Ch, e.DisplayCaretDocumentPosition.Character);

            IToken token = this.editor.Document.Tokens.GetTokenAtOffset(this.editor.Caret.Offset);
            // Language and lexical state fall back to the document language and the numeric state
            // ID when the token has none.
            this.languagePanel.Text = (token.Language != null ? token.Language.Key : this.editor.Document.Language.Key);
            this.statePanel.Text = (token.LexicalState != null ? token.LexicalState.Key : String.Format("{0} {1}", Resources.StateID, token.LexicalStateID));
            // " (*)" marks that the caret sits exactly on the token's first character.
            this.tokenPanel.Text = token.Key + (this.editor.Caret.Offset == token.StartOffset ? " (*)" : String.Empty);


            // Hierarchy panel: a token at nesting depth 2 shows "2>" with the HierAncestor flag,
            // "<2" with HierDescendant, "!2" at the document end, and plain "2" otherwise.
            if (token.HasFlag(LexicalParseFlags.HierAncestor))
                this.hierarchyLevelPanel.Text = token.NestingDepth + ">";
            else if (token.HasFlag(LexicalParseFlags.HierDescendant))
                this.hierarchyLevelPanel.Text = "<" + token.NestingDepth;
            else if (token.IsDocumentEnd)
                this.hierarchyLevelPanel.Text = "!" + token.NestingDepth;
            else
                this.hierarchyLevelPanel.Text = token.NestingDepth.ToString();
        }

        private void editor_SmartIndent(object sender, SmartIndentEventArgs e)
        {
            // Smart indenting is applied only for dynamic languages with one of the four keys
            // below; for others the indent amount is left as the editor computed it.
            if (this.editor.Document.Language is DynamicSyntaxLanguage)
            {
                switch (this.editor.Document.Language.Key)
                {
                    case "C#":
                    case "Java":
                    case "JScript":
                    case "PHP":
                        // In languages that have curly braces, implement smart indenting by increasing the indent
                        //   if previous content ends with an open curly brace.
                        TextStream stream = this.editor.Document.GetTextStream(this.editor.SelectedView.Selection.FirstOffset);
                        bool isFirstToken = false;
                        // Walks back token by token from the selection start, skipping whitespace.
                        // The first other token decides, and only an open curly brace adds one
                        // TabSize. Example: Enter after "if (x) {" with TabSize 4 raises the
                        // indent by 4; after "x = 1;" it stays the same.
                        while (stream.Offset > 0)
                        {
                            stream.GoToPreviousToken();
                            if (stream.Token.Key == "WhitespaceToken")
                                continue;
                            else if (stream.Token.Key == "OpenCurlyBraceToken")
                            {
                                e.IndentAmount += this.editor.Document.TabSize;
                                isFirstToken = true;
                            }
                            else
                            {
                                isFirstToken = true;
                            }

                            if (isFirstToken)
                                break;
                        }
                        break;
                }
            }
        }

        private void editor_TokenMouseEnter(object sender, EditorViewMouseEventArgs e)
        {
        }

        private void editor_TokenMouseLeave(object sender, EditorViewMouseEventArgs e)
        {
        }

        private void editor_UserInterfaceUpdate(object sender, EventArgs e)
        {
            // Each editor UI update refreshes both the outline tree and the syntax errors list
            // from the latest semantic parse data.
            this.UpdateSemanticUI();
        }

        private void editor_TriggerActivated(object sender, TriggerEventArgs e)
        {
            this.WriteLine("TriggerActivated: " + e.ToString());

            // Builds a reflection-based member list for the C# member-list trigger, using the
            // dotted name typed before the trigger point.
            if (this.editor.Document.Language.Key == "C#")
            {
                if (e.Trigger.Key == "MemberListTrigger")
                {
                    // Read the type name that precedes the trigger from the tokens
                    TokenStream tokenStream = this.editor.Document.GetTokenStream(this.editor.Document.Tokens.IndexOf(this.editor.SelectedView.Selection.EndOffset - 1));
                    // text collects the name read backwards, token by token; dotCount counts its
                    // dots.
                    string text = String.Empty;
                    int dotCount = 0;
                    // Reading stops (Position set to 0) at the first token that is not an
                    // identifier, a native type or a one-character dot. Example: with System.Text
                    // just before the trigger point, the loop prepends Text, the dot and System,
                    // then meets a different token and stops with text "System.Text" and dotCount
                    // 1.
                    while (tokenStream.Position > 0)
                    {
                        IToken token = tokenStream.ReadReverse();
                        switch (token.Key)
                        {
                            case "IdentifierToken":
                            case "NativeTypeToken":
                                text = this.editor.Document.GetTokenText(token) + text;
                                break;

                            case "PunctuationToken":
                                if ((token.Length == 1) && (this.editor.Document.GetTokenText(token) == "."))
                                {
                                    text = this.editor.Document.GetTokenText(token) + text;
                                    dotCount++;
                                }
                                else
                                {
                                    tokenStream.Position = 0;
                                }
                                break;

                            default:
                                tokenStream.Position = 0;
                                break;
                        }
                    }

                    // Map C# keywords to their framework types
                    if ((text.Length > 0) && (dotCount == 0))
                    {
                        switch (text)
                        {
                            case "bool":
                                text = "System.Boolean";
                                break;
                            case "byte":
                                text = "System.Byte";
                                break;
                            case "char":
                                text = "System.Char";
                                break;
                            case "decimal":
                                text = "System.Decimal";
                                break;
                            case "double":
                                text = "System.Double";
                                break;
                            case "short":
                                text = "System.Int16";
                                break;
                            case "int":
                                text = "System.Int32";
                                break;
                            case "long":
                                text = "System.Int64";
                                break;
                            case "object":
                                text = "System.Object";
                                break;
                            case "sbyte":
                                text = "System.SByte";
                                break;
                            case "float":
                                text = "System.Single";
                                break;
                            case "string":
                                text = "System.String";
                                break;
                            case "ushort":
                                text = "System.UInt16";
                                break;
                            case "uint":
                                text = "System.UInt32";
                                break;
                            case "ulong":
                                text = "System.UInt64";
                                break;
                            case "void":
                                text = "System.Void";
                                break;
                        }
                    }

                    if (text.Length > 0)
                    {
                        // Fill the member list with the members of the type, or else with matching namespaces and types
                        IntelliPromptMemberList memberList = this.editor.IntelliPrompt.MemberList;
                        // The list is reset, given the shared image list and cleared before it is
                        // filled.
                        memberList.ResetAllowedCharacters();
                        memberList.ImageList = this.documentOutlineTreeView.ImageList;
                        memberList.Clear();
                        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                        foreach (Assembly assembly in assemblies)
                        {
                            // Exact, case-sensitive lookup without throwing. The first loaded
                            // assembly that knows the name supplies all member kinds and access
                            // levels, static members included, and the search stops there.
                            Type currType = assembly.GetType(text, false, false);
                            if (currType != null)
                            {
                                memberList.AddReflectionForTypeMembers(currType,
                                    IntelliPromptTypeMemberFlags.AllMemberTypes | IntelliPromptTypeMemberFlags.AllAccessTypes | IntelliPromptTypeMemberFlags.Static);
                                break;
                            }
                        }
                        // When no type matched, the list is filled with namespaces and public
                        // types from every loaded assembly, filtered with the typed text as
                        // keyword. One flag entry is made per assembly.
                        if (memberList.Count == 0)
                        {
                            StringCollection keywords = new StringCollection();
                            keywords.Add(text);
                            IntelliPromptNamespaceAndTypeFlags[] types = new IntelliPromptNamespaceAndTypeFlags[assemblies.Length];
                            for (int i = 0; i < types.Length; i++)
                            {
                                types[i] = IntelliPromptNamespaceAndTypeFlags.NamespacesAndTypes | IntelliPromptNamespaceAndTypeFlags.Public;
                            }
                            memberList.AddReflectionForAssemblyNamespacesAndTypes(assemblies, types, keywords, null, false);
                            foreach (IntelliPromptMemberListItem item in memberList)
                            {
                                // Items with image index 22 get a namespace description from their
                                // Tag. Items whose Tag is a Type get a kind word chosen in this
                                // order: enum, interface, struct (any other value type), delegate,
                                // and otherwise class.
                                if (item.ImageIndex == 22)
                                {
                                    item.Description = String.Format("namespace <b>{0}</b>", item.Tag.ToString());
                                }
                                else if (item.Tag is Type)
                                {
                                    Type type = (Type)item.Tag;
                                    if (type.IsEnum)
                                        item.Description = String.Format("enum <b>{0}</b>", type.FullName);
                                    else if (type.IsInterface)
                                        item.Description = String.Format("interface <b>{0}</b>", type.FullName);
                                    else if (type.IsValueType)
                                        item.Description = String.Format("struct <b>{0}</b>", type.FullName);
                                    else if (type.IsSubclassOf(typeof(Delegate)))
                                        item.Description = String.Format("delegate <b>{0}</b>", type.FullName);
                                    else
                                        item.Description = String.Format("class <b>{0}</b>", type.FullName);
                                }
                            }
                        }
                        // The list appears only when something was found; otherwise the trigger
                        // shows nothing.
                        if (memberList.Count > 0)
                            memberList.Show();
                    }
                }
            }
        }

        private void editor_ViewMouseDown(object sender, EditorViewMouseEventArgs e)
        {
            // Try toggling a breakpoint
            if (e.HitTestResult.Target == SyntaxEditorHitTestTarget.IndicatorMargin)
            {
                // Toggle a breakpoint on left click of indicator margin
                if (Control.ModifierKeys == Keys.Shift)
                {
                    // Shift+click clears the span indicators on the caret's document line.
                    this.editor.SelectedView.CurrentDocumentLine.SpanIndicators.Clear();
                }
                else if (this.editor.SelectedView.Selection.Length==0)
                {
                    // Without a selection there is no range to mark, so only a message is shown.
                    MessageBox.Show(Resources.MsgClickEditorSelectionLengthNone);
                }
                else
                {
                    this.WriteLine(String.Format("ViewMouseDown: {0} indicator margin clicks on display line {1} at ({2}, {3})", e.Clicks, e.HitTestResult.DisplayLineIndex + 1, e.X, e.Y));
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        // Ctrl+click marks the selection in the "Current statement" layer, which
                        // is created on first use. The range is added only if it overlaps nothing
                        // already in that layer, so repeated clicks do not stack indicators.
                        SpanIndicatorLayer span1 = this.editor.Document.SpanIndicatorLayers["Current statement"];
                        if (span1 == null)
                        {
                            span1 = new SpanIndicatorLayer("Current statement", 300);
                            this.editor.Document.SpanIndicatorLayers.Add(span1);
                        }

                        if (span1.OverlapsWith(this.editor.SelectedView.Selection.TextRange) == false)
                            span1.Add(new CurrentStatementSpanIndicator(), this.editor.SelectedView.Selection.TextRange);
                    }
                    else
                    {
                        // A plain click uses the "Breakpoint" layer in the same way: it is created
                        // on first use, and a range is added only when it overlaps nothing already
                        // there.
                        SpanIndicatorLayer span2 = this.editor.Document.SpanIndicatorLayers["Breakpoint"];
                        if (span2 == null)
                        {
                            span2 = new SpanIndicatorLayer("Breakpoint", 200);
                            this.editor.Document.SpanIndicatorLayers.Add(span2);
                        }

                        if (span2.OverlapsWith(this.editor.SelectedView.Selection.TextRange) == false)
                            span2.Add(new BreakpointSpanIndicator(), this.editor.SelectedView.Selection.TextRange);
                    }
                }
            }
            else
            {
                if (e.HitTestResult.Token != null)
                {
                    switch (e.HitTestResult.Token.Key)
                    {
                        case "CommentURLToken":
                        case "MultiLineCommentURLToken":
                        case "XMLCommentURLToken":
                            // Handle control-click on the URL
                            if ((e.Button == MouseButtons.Left) && (Control.ModifierKeys == Keys.Control))
                            {
                                // Ctrl+left-click on a URL token inside a comment cancels the
                                // normal click handling and starts the token text as a process,
                                // which the shell opens as a link.
                                e.Cancel = true;
                                Process.Start(editor.Document.GetTokenText(e.HitTestResult.Token));
                            }
                            break;
                    }
                }

                this.WriteLine("ViewMouseDown: " + e.ToString());
            }
        }

        private void editor_ViewMouseHover(object sender, EditorViewMouseEventArgs e)
        {
            // Tooltips are set only for tokens of a dynamic language keyed "C#": comment URLs get
            // their text plus a follow hint, and the identifier System gets a namespace label.
            if (e.HitTestResult.Token != null)
            {
                SyntaxLanguage language = e.HitTestResult.Token.Language;
                if ((language is DynamicSyntaxLanguage) && (language.Key == "C#"))
                {
                    switch (e.HitTestResult.Token.Key)
                    {
                        case "CommentURLToken":
                        case "MultiLineCommentURLToken":
                        case "XMLCommentURLToken":
                            // Handle URL tooltips
                            e.ToolTipText = editor.Document.GetTokenText(e.HitTestResult.Token) + "<br/><b>CTRL + click to follow link</b>";
                            break;

                        case "IdentifierToken":
                            // Handle namespace tooltips
                            if (editor.Document.GetTokenText(e.HitTestResult.Token) == "System")
                                e.ToolTipText = "namespace <b>System</b>";
                            break;
                    }
                }
            }
        }

        private void editor_ViewSplitAdded(object sender, SyntaxEditorSplitEventArgs e)
        {
            this.WriteLine("ViewSplitAdded: " + e.ToString());
        }

        private void editor_ViewSplitMoved(object sender, SyntaxEditorSplitEventArgs e)
        {
        }

        private void editor_ViewSplitRemoved(object sender, SyntaxEditorSplitEventArgs e)
        {
            this.WriteLine("ViewSplitRemoved: " + e.ToString());
        }

        /// <summary>
        /// Members are matched by name from toolbar Tag strings through Enum.Parse, so renaming a
        /// member breaks every button whose Tag uses it. FileNew is 0 and the rest count up in
        /// declaration order.
        /// </summary>
        private enum AppAction
        {
            FileNew = 0,
            FileOpen,
            FileSave,
            FileSaveQuiet,
            FileSaveAsHtml,
            FileSaveAsRtf,
            FilePrint,
            FilePageSetup,
            FilePrintPreview,
            EditCut,
            EditCutAndAppend,
            EditCopy,
            EditCopyAndAppend,
            EditPaste,
            EditDelete,
            EditUndo,
            EditRedo,
            EditIndent,
            EditOutdent,
            EditConvertTabsToSpaces,
            EditConvertSpacesToTabs,
            EditTabifySelectedLines,
            EditUntabifySelectedLines,
            EditCommentSelection,
            EditUncommentSelection,
            EditMakeLowercase,
            EditMakeUppercase,
            EditToggleCase,
            EditCapitalize,
            EditDeleteHorizontalWhitespace,
            EditTrimTrailingWhitespace,
            EditDeleteLine,
            EditDuplicateLine,
            EditDeleteBlankLines,
            EditTransposeLines,
            EditTransposeWords,
            EditTransposeCharacters,
            EditToggleBookmark,
            EditEnableBookmark,
            EditNextBookmark,
            EditPreviousBookmark,
            EditClearBookmarks,
            EditInsertFile,
            EditListMembers,
            EditParameterInfo,
            EditQuickInfo,
            EditCompleteWord,
            OutliningHideSelection,
            OutliningToggleOutliningExpansion,
            OutliningToggleAllOutlining,
            OutliningStopOutlining,
            OutliningStopHidingCurrent,
            OutliningStartAutomaticOutlining,
            SearchFindReplace,
            ToolsHighlightingStyleEditor,
            ToolsTextStatistics,
            ToolsSpellCheck,
            WindowNoSplits,
            WindowSplitFourWay,
            WindowSplitHorizontally,
            WindowSplitVertically,
            Compile,
            CompileDebug,
            TemplatePlugin,
            TemplatePluginForm,
            TemplateHeikinAshi,
            TemplateKagi,
            TemplateLineBreak,
            TemplatePointFigure,
            TemplateRenko,
        }

        /// <summary>
        /// Central dispatcher behind the menu, toolbar and helper calls. Several actions call it
        /// again, for example FileSave calls FileSaveQuiet, the template actions call FileNew, and
        /// Compile calls FileSaveQuiet, so the cases below interact.
        /// </summary>
        private void ExecuteAppAction(AppAction action)
        {
            switch (action)
            {
                case AppAction.EditCapitalize:
                    this.editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Normal);
                    break;
                case AppAction.EditClearBookmarks:
                    this.editor.Document.LineIndicators.Clear(BookmarkLineIndicator.DefaultName);
                    break;
                case AppAction.EditCommentSelection:
                    this.editor.SelectedView.CommentLines();
                    break;
                case AppAction.EditCompleteWord:
                    // IntelliPrompt actions such as this one run only when the language at the
                    // caret supports the feature. Otherwise they fall through and do nothing.
                    if (this.editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptMemberListSupported)
                    {
                        this.editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptCompleteWord(this.editor);
                        return;
                    }
                    break;
                case AppAction.EditConvertSpacesToTabs:
                    this.editor.SelectedView.ConvertSpacesToTabs();
                    break;
                case AppAction.EditConvertTabsToSpaces:
                    this.editor.SelectedView.ConvertTabsToSpaces();
                    break;
                case AppAction.EditCopy:
                    this.editor.SelectedView.CopyToClipboard();
                    break;
                case AppAction.EditCopyAndAppend:
                    this.editor.SelectedView.CopyAndAppendToClipboard();
                    break;
                case AppAction.EditCut:
                    this.editor.SelectedView.CutToClipboard();
                    break;
                case AppAction.EditCutAndAppend:
                    this.editor.SelectedView.CutAndAppendToClipboard();
                    break;
                case AppAction.EditDelete:
                    this.editor.SelectedView.Delete();
                    break;
                case AppAction.EditDeleteBlankLines:
                    this.editor.SelectedView.DeleteBlankLines();
                    break;
                case AppAction.EditDeleteHorizontalWhitespace:
                    this.editor.SelectedView.DeleteHorizontalWhitespace();
                    break;
                case AppAction.EditDeleteLine:
                    this.editor.SelectedView.DeleteLine();
                    break;
                case AppAction.EditDuplicateLine:
                    this.editor.SelectedView.DuplicateLine();
                    break;
                case AppAction.EditEnableBookmark:
                    // Flips whether the bookmark on the current line can be navigated to, then
                    // repaints. Lines without a bookmark are left alone.
                    int bookmarkIndex = this.editor.SelectedView.CurrentDocumentLine.LineIndicators.IndexOf(BookmarkLineIndicator.DefaultName);
                    if (bookmarkIndex != -1)
                    {
                        ((BookmarkLineIndicator)this.editor.SelectedView.CurrentDocumentLine.LineIndicators[bookmarkIndex]).CanNavigateTo = !((BookmarkLineIndicator)this.editor.SelectedView.CurrentDocumentLine.LineIndicators[bookmarkIndex]).CanNavigateTo;
                        this.editor.Invalidate();
                        return;
                    }
                    break;
                case AppAction.EditIndent:
                    this.editor.SelectedView.Indent();
                    break;
                case AppAction.EditInsertFile:
                    // Insert File offers text files or all files. Cancel leaves the document
                    // untouched, and anything else inserts the chosen file into the selected view.
                    openFileDialog.Filter = String.Format("{0}|*.txt|{1}|*.*", Resources.FileFilter_txt, Resources.FileFilter_all);
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                        return;
                    this.editor.SelectedView.InsertFile(openFileDialog.FileName);
                    break;
                case AppAction.EditListMembers:
                    if (this.editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptMemberListSupported)
                    {
                        this.editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptMemberList(this.editor);
                        return;
                    }
                    break;
                case AppAction.EditMakeLowercase:
                    this.editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Lower);
                    break;
                case AppAction.EditMakeUppercase:
                    this.editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Upper);
                    break;
                case AppAction.EditNextBookmark:
                    this.editor.SelectedView.GotoNextLineIndicator(BookmarkLineIndicator.DefaultName);
                    break;
                case AppAction.EditOutdent:
                    this.editor.SelectedView.Outdent();
                    break;
                case AppAction.EditParameterInfo:
                    if (this.editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptParameterInfoSupported)
                    {
                        this.editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptParameterInfo(this.editor);
                        return;
                    }
                    break;
                case AppAction.EditPaste:
                    this.editor.SelectedView.PasteFromClipboard();
                    break;
                case AppAction.EditPreviousBookmark:
                    this.editor.SelectedView.GotoPreviousLineIndicator(BookmarkLineIndicator.DefaultName);
                    break;
                case AppAction.EditQuickInfo:
                    if (this.editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptQuickInfoSupported)
                    {
                        this.editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptQuickInfo(this.editor);
                        return;
                    }
                    break;
                case AppAction.EditRedo:
                    this.editor.Document.UndoRedo.Redo();
                    break;
                case AppAction.EditTabifySelectedLines:
                    this.editor.SelectedView.TabifySelectedLines();
                    break;
                case AppAction.EditToggleBookmark:
                    // Toggle: an existing bookmark on the caret's line is removed. Otherwise a new
                    // bookmark is added at the caret's document line.
                    if (this.editor.SelectedView.CurrentDocumentLine.LineIndicators.Contains(BookmarkLineIndicator.DefaultName))
                    {
                        this.editor.SelectedView.CurrentDocumentLine.LineIndicators.Clear(BookmarkLineIndicator.DefaultName);
                        return;
                    }
                    this.editor.Document.LineIndicators.Add(new BookmarkLineIndicator(), this.editor.Caret.DocumentPosition.Line);
                    break;
                case AppAction.EditToggleCase:
                    this.editor.SelectedView.ToggleCharacterCasing();
                    break;
                case AppAction.EditTransposeCharacters:
                    this.editor.SelectedView.TransposeCharacters();
                    break;
                case AppAction.EditTransposeLines:
                    this.editor.SelectedView.TransposeLines();
                    break;
                case AppAction.EditTransposeWords:
                    this.editor.SelectedView.TransposeWords();
                    break;
                case AppAction.EditTrimTrailingWhitespace:
                    this.editor.SelectedView.TrimTrailingWhitespace();
                    break;
                case AppAction.EditUncommentSelection:
                    this.editor.SelectedView.UncommentLines();
                    break;
                case AppAction.EditUndo:
                    this.editor.Document.UndoRedo.Undo();
                    break;
                case AppAction.EditUntabifySelectedLines:
                    this.editor.SelectedView.UntabifySelectedLines();
                    break;
                case AppAction.FileNew:
                    // New project: CheckDocument may first save or abort. The template chosen in
                    // MasterPlugin is then filled, written as Plugin.cs in the project folder, and
                    // saved quietly.
                    if (!CheckDocument())
                        return;
                    // ProjectPath points at the program's project folder while the dialog runs,
                    // and it is restored from bakPath if the dialog is cancelled.
                    string bakPath = UserPluginProject.ProjectPath;
                    UserPluginProject.ProjectPath = Program.ProjectPath;
                    MasterPlugin pDlg = new MasterPlugin(false,false,PluginCallBack, SelectedTemplateIndex) { Owner = this };
                    // The preselected template is handed to the dialog and reset at once, so a
                    // later plain New starts at template 0.
                    SelectedTemplateIndex = 0;
                    if (pDlg.ShowDialog() == DialogResult.OK)
                    {
                        // T0 is the project name stripped to letters and digits, so "My Renko-2"
                        // becomes "MyRenko2". T1 and T3 get separate new GUIDs, and T2, T4 and T5
                        // take the name, description and vendor as typed.
                        string initName = new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray());
                        editor.Text = pDlg.Templates[pDlg.cmbTemplates.Items[pDlg.cmbTemplates.SelectedIndex].ToString()].Replace("{T0}", initName).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                        // If the project folder cannot be created, the file falls back to the
                        // program's project folder.
                        if (!Directory.Exists(UserPluginProject.ProjectPath))
                        {
                            try
                            {
                                Directory.CreateDirectory(UserPluginProject.ProjectPath);
                                FileHelper.GrantAccess(UserPluginProject.ProjectPath);
                            }
                            catch (Exception)
                            {
                                UserPluginProject.ProjectPath = Program.ProjectPath;
                            }
                        }
                        // One path is shared by the document, the open dialog and the save dialog,
                        // so later dialogs start at the new file.
                        openFileDialog.FileName = saveFileDialog.FileName = editor.Document.Filename = Path.Combine(UserPluginProject.ProjectPath, "Plugin.cs");
                        if (File.Exists(editor.Document.Filename))
                        {
                            // For an existing Plugin.cs, Yes loads it over the template text just
                            // generated. No deletes it so the template is saved in its place.
                            if (MessageBox.Show(String.Format(Resources.MsgFileExists, editor.Document.Filename), Resources.MsgHeaderDownloadFile, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                editor.Document.LoadFile(editor.Document.Filename);
                            }
                            else
                            {
                                File.Delete(editor.Document.Filename);
                            }
                        }
                        // The scratch sample file is removed once a real project file takes over.
                        if (File.Exists(sampleFile))
                        {
                            File.Delete(sampleFile);
                        }
                        // The quiet save writes the new file because it does not exist yet. It
                        // also enables export, since the path is no longer sampleFile.
                        this.ExecuteAppAction(AppAction.FileSaveQuiet);
                        UserPluginProject.isDefault = false;
                    }
                    else
                    {
                        UserPluginProject.ProjectPath = bakPath;
                    }
                    break;
                case AppAction.TemplatePlugin:
                    // Template actions on a default project go through FileNew with the matching
                    // template index preset; TemplatePlugin relies on the index already being 0.
                    // On a non-default project they replace the editor text directly once
                    // CheckDocument agrees, filling the same T0 to T5 markers as FileNew.
                    if (UserPluginProject.isDefault)
                    {
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;

                        this.editor.Text =
                      Resources.TemplatePlugin.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.TemplatePluginForm:
                    if (UserPluginProject.isDefault)
                    {
                        SelectedTemplateIndex = 1;
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;

                        this.editor.Text =
                      Resources.TemplatePluginForm.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.TemplateHeikinAshi:
                    if (UserPluginProject.isDefault)
                    {
                        SelectedTemplateIndex = 2;
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;

                        this.editor.Text =
                      Resources.TemplateHeikinAshi.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.TemplateKagi:
                    if (UserPluginProject.isDefault)
                    {
                        SelectedTemplateIndex = 3;
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;

                        this.editor.Text =
                      Resources.TemplateKagi.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.TemplateLineBreak:
                    if (UserPluginProject.isDefault)
                    {
                        SelectedTemplateIndex = 4;
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;
                        this.editor.Text =
                              Resources.TemplateLineBreak.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.TemplatePointFigure:
                    if (UserPluginProject.isDefault)
                    {
                        SelectedTemplateIndex = 5;
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;

                        this.editor.Text =
                      Resources.TemplatePointFigure.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.TemplateRenko:
                    if (UserPluginProject.isDefault)
                    {
                        SelectedTemplateIndex = 6;
                        this.ExecuteAppAction(AppAction.FileNew);
                        return;
                    }
                    else
                    {
                        if (!CheckDocument())
                            return;

                        this.editor.Text =
                      Resources.TemplateRenko.Replace("{T0}", new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray())).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", Guid.NewGuid().ToString()).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor);
                    }
                    break;
                case AppAction.FileOpen:
                    // Open asks about unsaved work first, then loads a .cs file. The save dialog
                    // follows the opened file, so a later Save As starts there.
                    if (!this.CheckDocument())
                        return;
                    openFileDialog.Filter = String.Format("{0}|*.cs", Resources.FileFilter_cs);
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                        return;
                    this.saveFileDialog.FileName = this.openFileDialog.FileName;
                    DateTime now = DateTime.Now;

                    this.editor.Document.LoadFile(this.openFileDialog.FileName);
                    // Setting Filename after LoadFile makes later saves, export and compile use
                    // the opened path; export is enabled for it.
                    this.editor.Document.Filename = this.openFileDialog.FileName;
                    fileExportMenuItem.Enabled = true;
                    fileExportExpressMenuItem.Enabled = true;

                    tsExportVS2010.Enabled = true;
                    tsExportVS2010Express.Enabled = true;
                    Trace.WriteLine("Document loaded in " + (DateTime.Now - now).ToString());
                    break;
                case AppAction.FilePageSetup:
                    try
                    {
                        // Page setup and printing are delegated to the editor. Any exception is
                        // shown together with a localized explanation instead of being rethrown.
                        this.editor.ShowPageSetupForm(this);
                    }
                    catch (Exception pExc)
                    {
                        MessageBox.Show(String.Format("{0}\r{1}", pExc.Message, Resources.MsgCannotProceedWithPageSetup));
                    }
                    break;
                case AppAction.FilePrint:
                    try
                    {
                        this.editor.Print(true);
                    }
                    catch (Exception pExc)
                    {
                        MessageBox.Show(String.Format("{0}\r{1}", pExc.Message, Resources.MsgCannotProceedWithPrint));
                    }
                    break;
                case AppAction.FilePrintPreview:
                    try
                    {
                        // Print preview draws the raw document text page by page in the editor's
                        // font, black on white, inside the page margins.
                        PrintPreviewDialog pdlg = new PrintPreviewDialog() { ShowIcon = false };
                        PrintDocument pdoc = new PrintDocument();
                        pdoc.DocumentName = this.Text;
                        pdlg.Document = pdoc;
                        string PrintString = editor.Document.Text;
                        // Each page measures and draws at most 8192 characters; the rest is left
                        // for later pages.
                        int max_measured_symbols_per_page = 8192;
                        Font PageFont = this.editor.Font;
                        // Each print run (the preview, then printing from it) starts from the whole text.
                        pdoc.BeginPrint += delegate { PrintString = editor.Document.Text; };
                        pdoc.PrintPage += delegate(object sender, PrintPageEventArgs printArgs)
                        {
                            try
                            {
                                int linesFilled = 0;
                                int charsFitted = 0;

                                string workString = (PrintString.Length > max_measured_symbols_per_page) ?
                                    PrintString.Substring(0, max_measured_symbols_per_page) :
                                    PrintString;

                                printArgs.Graphics.MeasureString(
                                    workString,
                                    PageFont,
                                    printArgs.MarginBounds.Size,
                                    StringFormat.GenericTypographic,
                                    out charsFitted,
                                    out linesFilled);

                                printArgs.Graphics.DrawString(
                                    workString,
                                    PageFont,
                                    Brushes.Black,
                                    printArgs.MarginBounds,
                                    StringFormat.GenericTypographic);

                                // The printed part is cut off using the count MeasureString
                                // reports for the margin area. Example: with 20,000 characters and
                                // 3,000 fitting on page one, 17,000 remain and HasMorePages asks
                                // for another page. Printing stops once nothing remains.
                                PrintString = PrintString.Substring(charsFitted);
                                printArgs.HasMorePages = (PrintString.Length > 0);
                            }
                            catch (Exception ex1)
                            {
                                // An exception inside one page is shown in a message box and
                                // leaves PrintString and HasMorePages as they were before the
                                // failing step.
                                MessageBox.Show(ex1.Message);
                            }
                        };
                        pdlg.ShowDialog();
                    }
                    catch (Exception pExc)
                    {
                        MessageBox.Show(String.Format("{0}\r{1}", pExc.Message, Resources.MsgCannotProceedWithPrintPreview));
                    }
                    break;
                case AppAction.FileSave:
                    // Saves when there are edits, or when non-empty text still sits in the scratch
                    // sample file. The scratch file first gets a real name from the save dialog.
                    if ((this.editor.Document.Modified) || (this.editor.Text.Length > 0 && this.editor.Document.Filename == sampleFile))
                    {
                        if (this.editor.Document.Filename == sampleFile)
                        {
                            saveFileDialog.Filter = String.Format("{0}|*.cs", Resources.FileFilter_cs);
                            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                            {
                                // Marking the document modified on cancel makes CheckDocument see
                                // the save as failed, so the action that asked for it is aborted.
                                editor.Document.Modified = true;
                                return;
                            }
                            this.editor.Document.Filename = saveFileDialog.FileName;
                        }
                        this.ExecuteAppAction(AppAction.FileSaveQuiet);
                    }
                    break;
                case AppAction.FileSaveQuiet:
                    // Writes when there are edits or when the target file is missing, creating its
                    // folder first. CRLF line ends are written, and Modified is cleared
                    // afterwards.
                    if ((this.editor.Document.Modified) || (!File.Exists(this.editor.Document.Filename)))
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(editor.Document.Filename)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(editor.Document.Filename));
                            FileHelper.GrantAccess(Path.GetDirectoryName(editor.Document.Filename));

                        }
                        this.editor.Document.SaveFile(this.editor.Document.Filename, LineTerminator.CarriageReturnLineFeed);
                        FileHelper.GrantAccess(editor.Document.Filename);
                        this.editor.Document.Modified = false;
                        // Export becomes available only for a real file, never for the scratch
                        // sample.
                        if (editor.Document.Filename != sampleFile)
                        {

                            fileExportMenuItem.Enabled = true;
                            fileExportExpressMenuItem.Enabled = true;

                            tsExportVS2010.Enabled = true;
                            tsExportVS2010Express.Enabled = true;
                        }
                    }
                    // The manager service is asked to save even when nothing was written.
                    // SaveManagerService does nothing unless Ping succeeds.
                    SaveManagerService();
                    break;

                case AppAction.FileSaveAsHtml:
                    // HTML and RTF exports go to fixed names beside the executable, overwriting
                    // any earlier export, and are then opened with their associated program.
                    string targetFilenameHtml = Path.GetDirectoryName(Application.ExecutablePath) + "\\export.html";
                    this.editor.Document.SaveFileAsHtml(targetFilenameHtml, HtmlExportType.FormattedPage, LineTerminator.CarriageReturnLineFeed);
                    Process.Start(targetFilenameHtml);
                    break;

                case AppAction.FileSaveAsRtf:
                    string targetFilenameRtf = Path.GetDirectoryName(Application.ExecutablePath) + "\\export.rtf";
                    this.editor.Document.SaveFileAsRtf(targetFilenameRtf, this.editor.Font, LineTerminator.CarriageReturnLineFeed);
                    Process.Start(targetFilenameRtf);
                    break;

                case AppAction.OutliningHideSelection:
                    // Hiding the selection turns it into a collapsed outlining node. Moving the
                    // selection start to the node's end leaves only the text after the node
                    // selected.
                    OutliningNode selectionNode = this.editor.SelectedView.CreateOutliningNodeFromSelection(null);
                    if (selectionNode != null)
                    {
                        // Reset the selection to include the remaining non-collapsed text
                        this.editor.SelectedView.Selection.StartOffset = selectionNode.EndOffset;
                        selectionNode.Expanded = false;
                        return;
                    }
                    break;
                case AppAction.OutliningStartAutomaticOutlining:
                    this.editor.Document.Outlining.Mode = OutliningMode.Automatic;
                    break;
                case AppAction.OutliningStopOutlining:
                    // Stopping outlining removes all nodes and switches to manual mode, so
                    // automatic outlining does not rebuild them. The editor is then refreshed so
                    // all hidden text is shown again.
                    this.editor.Document.Outlining.Clear();
                    this.editor.Document.Outlining.Mode = OutliningMode.Manual;
                    // Invalidate the entire view so all hidden text is shown
                    this.editor.RefreshOutlining();
                    break;
                case AppAction.OutliningStopHidingCurrent:
                    // Removes only the node at the caret, keeping its children, and refreshes just
                    // that node's former range.
                    OutliningNode currentNode = this.editor.Document.Outlining.RootNode.FindNodeRecursive(this.editor.Caret.Offset);
                    if (currentNode != null)
                    {
                        TextRange textRange = new TextRange(currentNode.StartOffset, currentNode.EndOffset);
                        this.editor.Document.Outlining.Remove(currentNode, false);
                        this.editor.RefreshOutlining(textRange);
                        return;
                    }
                    break;
                case AppAction.OutliningToggleAllOutlining:
                    // The toggle direction comes from the node at the caret, else the node at the
                    // character before it (caret just past a node), else the first top-level node,
                    // else true. An expanded source collapses every node; a collapsed one expands
                    // every node.
                    bool expandedValue = true;
                    if (this.editor.Document.Outlining.RootNode.Count > 0)
                        expandedValue = this.editor.Document.Outlining.RootNode[0].Expanded;
                    OutliningNode cNode = this.editor.Document.Outlining.RootNode.FindNodeRecursive(this.editor.Caret.Offset);
                    if (cNode != null)
                    {
                        expandedValue = cNode.Expanded;
                    }
                    else
                    {
                        if (this.editor.Caret.Offset > 0)
                        {
                            cNode = this.editor.Document.Outlining.RootNode.FindNodeRecursive(this.editor.Caret.Offset - 1);
                            if (cNode != null)
                            {
                                expandedValue = cNode.Expanded;
                            }
                        }
                    }
                    if (expandedValue)
                        this.editor.Document.Outlining.RootNode.CollapseDescendants();
                    else
                        this.editor.Document.Outlining.RootNode.ExpandDescendants();
                    break;
                case AppAction.OutliningToggleOutliningExpansion:
                    // Toggles the node containing the caret or, failing that, the one ending just
                    // before the caret. With neither, nothing changes.
                    OutliningNode tNode = this.editor.Document.Outlining.RootNode.FindNodeRecursive(this.editor.Caret.Offset);
                    if (tNode != null)
                    {
                        tNode.ToggleExpansion();
                        return;
                    }
                    else
                    {
                        if (this.editor.Caret.Offset > 0)
                        {
                            tNode = this.editor.Document.Outlining.RootNode.FindNodeRecursive(this.editor.Caret.Offset - 1);
                            if (tNode != null)
                            {
                                tNode.ToggleExpansion();
                                return;
                            }
                        }
                    }
                    break;
                case AppAction.SearchFindReplace:
                    if (this.findReplaceForm == null)
                    {
                        this.findReplaceForm = new FindReplaceForm(this.editor, this.findReplaceOptions);
                        this.findReplaceForm.StatusChanged += new FindReplaceStatusChangeEventHandler(this.findReplaceForm_StatusChanged);
                    }
                    // The owner is set on every show so the dialog stays above this form. A
                    // visible dialog is only activated, not shown again.
                    this.findReplaceForm.Owner = this;
                    if (this.findReplaceForm.Visible)
                        this.findReplaceForm.Activate();
                    else
                        this.findReplaceForm.Show();
                    break;
                case AppAction.ToolsHighlightingStyleEditor:
                    // A new options form is created each time and shown modally over this form.
                    var editorOptionsForm = new EditorOptionsForm(this.editor);
                    editorOptionsForm.ShowDialog(this);
                    break;
                case AppAction.ToolsTextStatistics:
                    // Statistics cover the selection when one exists, otherwise the whole
                    // document, with a title that says which.
                    if (this.editor.SelectedView.Selection.Length > 0)
                        this.editor.SelectedView.GetTextStatisticsForSelectedText().Show(this, Resources.SelectedTextStatistics);
                    else
                        this.editor.Document.GetTextStatistics().Show(this, Resources.DocumentStatistics);
                    break;
                case AppAction.ToolsSpellCheck:
                    SpellCheckForm spellCheckForm = new SpellCheckForm(this.editor);
                    spellCheckForm.CheckSpelling();
                    break;
                case AppAction.WindowNoSplits:
                case AppAction.WindowSplitFourWay:
                case AppAction.WindowSplitHorizontally:
                case AppAction.WindowSplitVertically:
                    // Every split action switches to a configurable split, then sets the two split
                    // flags: none, both, horizontal only, or vertical only.
                    this.editor.SplitType = SyntaxEditorSplitType.ConfigurableSplit;
                    switch (action)
                    {
                        case AppAction.WindowNoSplits:
                            this.editor.HasHorizontalSplit = false;
                            this.editor.HasVerticalSplit = false;
                            break;
                        case AppAction.WindowSplitFourWay:
                            this.editor.HasHorizontalSplit = true;
                            this.editor.HasVerticalSplit = true;
                            break;
                        case AppAction.WindowSplitHorizontally:
                            this.editor.HasHorizontalSplit = true;
                            this.editor.HasVerticalSplit = false;
                            break;
                        case AppAction.WindowSplitVertically:
                            this.editor.HasHorizontalSplit = false;
                            this.editor.HasVerticalSplit = true;
                            break;
                    }
                    break;
                case AppAction.Compile:
                    // Compile(false) builds and registers; Compile(true) also launches the testing
                    // tool on success.
                    Compile(false);
                    break;
                case AppAction.CompileDebug:
                    Compile(true);
                    break;
            }
        }

        public void SetStatusMessage(string text)
        {
            // Writes the spring-sized message panel; the find/replace and incremental search
            // handlers use it for their status text.
            this.messagePanel.Text = text;
        }

        public void UpdateDocumentOutline()
        {
            // Make sure document's parse data is an AST based parse data
            if (this.editor.Document.SemanticParseData is ICompilationUnit)
            {
                ICompilationUnit compilationUnit = (ICompilationUnit)this.editor.Document.SemanticParseData;
                new DocumentOutlineUpdater(this.editor.Document.Guid, this.documentOutlineTreeView).Process(compilationUnit);
            }
        }

        /// <summary>
        /// Shows syntax errors from the semantic parse data. When there is no compilation unit, the
        /// list is cleared instead.
        /// </summary>
        public void UpdateErrorsList()
        {
            IList syntaxErrors = null;


            // Make sure document's parse data is an AST based parse data
            if (this.editor.Document.SemanticParseData is ICompilationUnit)
            {
                // Retrieve the syntax errors
                syntaxErrors = ((ICompilationUnit)this.editor.Document.SemanticParseData).SyntaxErrors;
            }


            // Update errors list
            if (syntaxErrors != null)
            {
                this.errorsListView.BeginUpdate();
                this.errorsListView.Items.Clear();

                // At most 100 errors are listed. The line and character from OffsetToPosition are
                // shown with 1 added to each, and Tag keeps the error's range for
                // errorsListView_DoubleClick.
                for (int i = 0; ((i < 100) && (i < syntaxErrors.Count)); i++)
                {
                    SyntaxError error = (SyntaxError)syntaxErrors[i];
                    var pos = editor.Document.OffsetToPosition(error.TextRange.StartOffset);
                    this.errorsListView.Items.Add(new ListViewItem(new string[] { (pos.Line + 1).ToString(), (pos.Character+1).ToString(), error.Message }) { Tag = error.TextRange});
                }

                this.errorsListView.EndUpdate();
            }
            else
            {
                this.errorsListView.Items.Clear();
            }
        }

        public void UpdateSemanticUI()
        {
            // Order matters only for display; both read the same SemanticParseData snapshot of the
            // current document.
            this.UpdateDocumentOutline();
            this.UpdateErrorsList();
        }

        public void WriteLine(string text)
        {
        }

        /// <summary>
        /// Builds an XML language in which text between "&lt;%" and "%&gt;" is lexed as C#, then
        /// loads a small sample document into the editor.
        /// </summary>
        private void LoadTestLanguageWithMergedSemanticParsing()
        {

            // This method tests parsing two languages and merging their semantic parse data together
            // Create the parent XML language
            XmlSyntaxLanguage xmlLanguage = new XmlSyntaxLanguage();
            // IsUpdating brackets all the language changes below and is set back to false before
            // the language is assigned to the document.
            xmlLanguage.IsUpdating = true;

            // Create the child language
            SyntaxLanguage csharpLanguage = new ActiproSoftware.SyntaxEditor.Addons.CSharp.CSharpSyntaxLanguage();

            // Create a single highlighting style for the tags
            HighlightingStyle aspDirectiveDelimiterStyle = new HighlightingStyle("ASPDirectiveDelimiterStyle", null, System.Drawing.Color.Black, System.Drawing.Color.Yellow);

            // Create the language state that will host the new child language
            ILexicalState aspDirectiveState = new DynamicLexicalState(99, "ASPDirectiveState");

            // Add the highlighting style to the parent language
            xmlLanguage.HighlightingStyles.Add(aspDirectiveDelimiterStyle);

            // Set a token key to be used for the language state's default token and set the style
            aspDirectiveState.DefaultTokenKey = "ASPDirectiveDefaultToken";
            aspDirectiveState.DefaultHighlightingStyle = aspDirectiveDelimiterStyle;

            // Set the ASPDirectiveState to transition to the child language's default state when it encounters the language state end sequence
            aspDirectiveState.LexicalStateTransitionLexicalState = csharpLanguage.LexicalStates["DefaultState"];

            // Add the language state to the parent language
            xmlLanguage.LexicalStates.Add(aspDirectiveState);

            // Insert the ASPDirectiveState language state as the first child of the parent language's default state
            xmlLanguage.LexicalStates["DefaultState"].ChildLexicalStates.Insert(0, aspDirectiveState);

            // Create a lexical scope for the ASP.NET directive
            DynamicLexicalScope aspDirectiveScope = new DynamicLexicalScope();

            // Add the lexical scope to the language state
            aspDirectiveState.LexicalScopes.Add(aspDirectiveScope);

            // The lexical scope is a directive block that begins with "<%"
            aspDirectiveScope.StartLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, "ASPDirectiveStartToken", xmlLanguage.HighlightingStyles["ASPDirectiveDelimiterStyle"], "<%");

            // The lexical scope ends with the sequence "%>"
            aspDirectiveScope.EndLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, "ASPDirectiveEndToken", xmlLanguage.HighlightingStyles["ASPDirectiveDelimiterStyle"], "%>");
            xmlLanguage.IsUpdating = false;

            // Load the language and a test document
            this.editor.Document.Language = xmlLanguage;
            // The sample places a C# class declaration between the directive delimiters so both
            // languages appear in one document.
            this.editor.Document.Text = "<xml>\n<%\n class c {}\n%>\n</xml>";
        }

        private void Compile_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.Compile);
        }

        private void mCompileDebug_Click(object sender, EventArgs e)
        {
            this.ExecuteAppAction(AppAction.CompileDebug);
        }

        /// <summary>
        /// A Tag such as "EditCut" becomes AppAction.EditCut. A ToolStripButton is not a
        /// ToolStripDropDownItem, so at most one of the two checks matches a given sender. Buttons
        /// without a Tag, such as the export buttons with their own handlers, are ignored here.
        /// </summary>
        private void TSButtonsClick(object sender, EventArgs e)
        {
            ToolStripButton btn = sender as ToolStripButton;
            if (btn != null && btn.Tag != null)
            {
                var tAct = (AppAction)Enum.Parse(typeof(AppAction), btn.Tag.ToString());
                this.ExecuteAppAction(tAct);
            }
            ToolStripDropDownItem mBtn = sender as ToolStripDropDownItem;
            if (mBtn != null && mBtn.Tag != null)
            {
                var tAct = (AppAction)Enum.Parse(typeof(AppAction), mBtn.Tag.ToString());
                this.ExecuteAppAction(tAct);
            }
        }

        private bool CheckDocument()
        {
            // Prompts when there are edits, or when non-empty text still sits in the scratch
            // sample file. Cancel returns false, and No returns true so the caller proceeds and
            // discards the edits. Yes saves and returns false if the document is still modified
            // afterwards, as happens when the Save As dialog is cancelled.
            if ((editor.Document.Modified) || (editor.Text.Length > 0 && editor.Document.Filename == sampleFile))
            {
                DialogResult res = MessageBox.Show(Resources.MsgChangeQuestion, Resources.TitleProduct, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Cancel)
                {
                    return false;
                }
                else if (res == DialogResult.Yes)
                {
                    this.ExecuteAppAction(AppAction.FileSave);
                    if (editor.Document.Modified)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the document into a DLL. Errors go to the errors list; on success the DLL goes to
        /// the manager and, with isStart, the testing tool is launched.
        /// </summary>
        private void Compile(bool isStart)
        {
            // The form is disabled for the whole build. Every exit path re-enables it, except the
            // debug launch, which leaves that to the worker thread.
            this.Enabled = false;
            string dllName = string.Empty;
            // Without a live callback, the DLL is named after the document's namespace in the
            // document's folder, or after the file name when there is no namespace. With a live
            // callback, it is named after the project.
            if (!PingManagerService())
            {
                dllName = Path.Combine(Path.GetDirectoryName(editor.Document.Filename), Path.ChangeExtension(Path.GetFileName(editor.Document.Filename), "dll"));
                if (editor.Text.IndexOf("namespace") > -1)
                {
                    int startIndex = editor.Text.IndexOf("namespace") + 9;
                    int endIndex = editor.Text.IndexOf("{", startIndex);
                    // Example: C:\Plugins\MyCR\Plugin.cs declaring namespace MyCR gives
                    // C:\Plugins\MyCR\MyCR.dll.
                    string namespaceName = editor.Text.Substring(startIndex, endIndex - startIndex).Trim(new char[] { ' ', '\r', '\n', '\t' });
                    dllName = string.Format("{0}.dll", Path.Combine(Path.GetDirectoryName(editor.Document.Filename), namespaceName));
                }
            }
            else
            {
                dllName = Path.Combine(Path.GetDirectoryName(editor.Document.Filename), string.Format("{0}.dll", UserPluginProject.Name));
            }

            int xi = 1;

            // name is the DLL's folder and dirName that folder's last segment. defProjectPath is
            // true when that folder sits directly under the default custom resolutions path.
            var originalName = dllName;
            var name = Path.GetDirectoryName(dllName);
            var dirName = Path.GetFileName(name);
            var defProjectPath = name == Path.Combine(ProductPathInfo.ProductPathInfo.DefaultCustomResolutionsPath, dirName);
            // In the default location the first candidate already carries suffix 1, for example
            // MyCR1.dll.
            if (defProjectPath)
            {
                dllName = Path.Combine(Path.GetDirectoryName(dllName), string.Format("{0}{1}.dll", Path.GetFileNameWithoutExtension(originalName), xi));
                xi++;
            }
            // Picks the output file. Outside the default location an existing DLL is deleted so
            // its name can be reused, and a failed delete moves on to MyCR1.dll, MyCR2.dll and so
            // on. In the default location an existing file always moves on to the next number. The
            // loop ends at the first name with no file.
            while (true)
            {
                bool isStop = false;
                try
                {
                    if (!defProjectPath && File.Exists(dllName))
                    {
                        File.Delete(dllName);
                    }
                    else if (File.Exists(dllName))
                    {
                        isStop = true;
                    }
                    else
                    {
                        break;
                    }

                }
                catch (Exception)
                {
                    isStop = true;
                }
                if (isStop)
                {
                    dllName = Path.Combine(Path.GetDirectoryName(dllName), string.Format("{0}{1}.dll", Path.GetFileNameWithoutExtension(originalName), xi));
                    xi++;
                }
            }

            // Compile my code dom
            editor.Document.Modified = true;
            // The compiler reads the source from disk, not from the editor. Forcing Modified makes
            // the quiet save write the current text first.
            ExecuteAppAction(AppAction.FileSaveQuiet);

            Dictionary<string, string> providerOptions = new Dictionary<string, string> 
            {{ "CompilerVersion", "v4.0" }}; 
            CSharpCodeProvider provider = new CSharpCodeProvider(providerOptions);
            CompilerParameters pars = new CompilerParameters() { GenerateInMemory = false };
            pars.OutputAssembly = dllName;
            // Optimized build, with the platform switch taken from the bitness of this process: a
            // 64-bit editor builds x64 DLLs and a 32-bit one builds x86.
            pars.CompilerOptions += string.Format(" /optimize /platform:x{0}", Environment.Is64BitProcess ? "64" : "86");
            if (File.Exists(CRTypesFile))
            {
                pars.ReferencedAssemblies.Add(CRTypesFile);
            }
            pars.ReferencedAssemblies.Add("System.dll");
            pars.ReferencedAssemblies.Add("System.Data.dll");
            pars.ReferencedAssemblies.Add("System.Core.dll");
            pars.ReferencedAssemblies.Add("System.Configuration.dll");
            pars.ReferencedAssemblies.Add("System.Xml.dll");
            pars.ReferencedAssemblies.Add("System.Windows.Forms.dll");
            pars.ReferencedAssemblies.Add("System.Drawing.dll");
            pars.ReferencedAssemblies.Add("System.Design.dll");

            pars.GenerateExecutable = false;
            // Output goes to a DLL file on disk; GenerateInMemory and GenerateExecutable are both
            // false.
            CompilerResults compilerResult = provider.CompileAssemblyFromFile(pars, new string[] { editor.Document.Filename });
            bool isErrors = compilerResult.Errors.HasErrors;
            if (isErrors)
            {
                errorsListView.BeginUpdate();

                errorsListView.Items.Clear();
                // maxMesSize tracks the widest message in pixels plus 10. It becomes the message
                // column width so long errors are not cut off.
                int maxMesSize = 0;
                // At most 100 compiler errors are listed, in the order the compiler reported them.
                for (int i = 0; ((i < 100) && (i < compilerResult.Errors.Count)); i++)
                {
                    CompilerError compilerError = compilerResult.Errors[i];
                    ListViewItem lvItem = new ListViewItem(new string[] { compilerError.Line.ToString(), compilerError.Column.ToString(), compilerError.ErrorText });
                    var textSize = TextRenderer.MeasureText(compilerError.ErrorText, errorsListView.Font);
                    int slen = textSize.Width + 10;
                    if (maxMesSize < slen)
                    {
                        maxMesSize = slen;
                    }
                    // CodeDOM error lines and columns are 1-based, hence the -1 to index Lines
                    // and to offset into the line.
                    lvItem.Tag = new TextRange(this.editor.Document.Lines[compilerError.Line - 1].StartOffset + compilerError.Column - 1);
                    errorsListView.Items.Add(lvItem);
                }
                this.messageColumnHeader.Width = maxMesSize;
                this.errorsListView.EndUpdate();
                // On errors the form is re-enabled and the method returns, so nothing is
                // registered or launched.
                this.Enabled = true;
                return;
            }
            else
            {
                FileHelper.GrantAccess(dllName);
                //Dll based on the above CodeDom has been compiled.

                string errorMsg = string.Empty;
                // With a live callback, the new DLL replaces the project's DLL through the
                // service. Without one, only a DLL built in the default location is registered
                // locally.
                if (PingManagerService())
                {
                    isErrors = !ReplaceManagerService(dllName, out errorMsg);
                }
                else if (defProjectPath)
                {
                    CRManagerVM cv = null;
                    ManagerServiceClient manager = new ManagerServiceClient();
                    // When ManagerServiceClient reports IsInit, it updates an existing plug-in.
                    // Otherwise a CRManagerVM created here replaces the project and saves its
                    // manager. A plug-in the manager does not contain is left unregistered in both
                    // cases.
                    if (manager.IsInit)
                    {
                        if (manager.IsPluginContains(name))
                        {
                            isErrors = !manager.RegUpdatePlugin(dirName, dllName, out errorMsg);
                        }
                    }
                    else
                    {
                        cv = new CRManagerVM(null,false);
                        if (cv.IsPluginContains(name))
                        {
                            isErrors = !cv.ReplaceProject(Path.GetFileName(dirName), Path.Combine(dirName, dllName), out errorMsg);
                            cv.CRManager.SaveAll();
                        }
                    }
                }
                // Only a non-empty message is shown, as a single row without a Tag, so
                // double-clicking that row does nothing. The column is sized to the message plus
                // 10 pixels.
                if (isErrors && !string.IsNullOrWhiteSpace(errorMsg))
                {
                    errorsListView.BeginUpdate();
                    errorsListView.Items.Clear();
                    ListViewItem lvItem = new ListViewItem(new string[] { "", "", errorMsg });
                    errorsListView.Items.Add(lvItem);
                    this.messageColumnHeader.Width = TextRenderer.MeasureText(errorMsg, errorsListView.Font).Width + 10;
                    errorsListView.EndUpdate();
                }
                if (!isErrors)
                {
                    if (isStart)
                    {
                        // Launching requires the DLL to exist; otherwise the form is just
                        // re-enabled.
                        if (File.Exists(dllName))
                        {
                            ThreadStart workerProcessThreadStart = delegate
                            {
                                InfoForm infoDlg = null;
                                // Posts run on the UI thread in the order they are made, so the
                                // dialog is created before the later post that closes it.
                                // ShowDialog runs its own message loop, which keeps dispatching
                                // those later posts.
                                SyncContext.Post(delegate
                                {
                                    infoDlg = new InfoForm();
                                    infoDlg.ShowDialog();
                                }, null);
                                try
                                {

                                    Process test = new Process();
                                    // The testing tool from the product folder receives the DLL
                                    // path as /path:"..." in quotes, so paths with spaces stay one
                                    // argument.
                                    test.StartInfo = new ProcessStartInfo()
                                    {

                                        FileName = Path.Combine(ProductPathInfo.ProductPathInfo.ProductPath, "CustomResolutionsTestingTools.exe"),
                                        Arguments = string.Format("/path:\"{0}\"", dllName)
                                    };
                                    test.Start();
                                    // One second gives the tool time to create its main window
                                    // before its handle is read.
                                    Thread.Sleep(1000);

                                    SyncContext.Post(delegate
                                    {
                                        // If the tool has a main window, this form is placed just
                                        // below it in z-order, and the tool is brought to the
                                        // foreground and flashed.
                                        if (test.MainWindowHandle != IntPtr.Zero)
                                        {
                                            ReleaseCapture();
                                            SetWindowPos(this.Handle, test.MainWindowHandle, 0, 0, 0, 0, FLAGS);

                                            SetForegroundWindow(test.MainWindowHandle);


                                            FlashWindow(test.MainWindowHandle, true);
                                        }
                                    }, null);

                                    // Only the worker thread waits for the tool to exit. The UI
                                    // thread then closes the info dialog, re-enables this form and
                                    // activates it.
                                    test.WaitForExit();

                                    SyncContext.Post(o =>
                                    {
                                        infoDlg.Close();
                                        this.Enabled = true;
                                        this.Activate();
                                    }, null);

                                }
                                catch (Exception exc)
                                {
                                    // A failure is shown, traced, and followed by re-enabling the
                                    // form and closing the info dialog on the UI thread.
                                    MessageBox.Show(String.Format("{0}\r{1}", exc.Message, exc.StackTrace), Resources.TitleProduct);
                                    Trace.TraceError(String.Format("{0}\r{1}", exc.Message, exc.StackTrace));
                                    SyncContext.Post(o =>
                                    {
                                        this.Enabled = true;
                                        infoDlg.Close();
                                    }, null);

                                }
                            };
                            Thread t = new Thread(workerProcessThreadStart);

                            t.Start();
                            // Returns without re-enabling the form, because the worker does that
                            // when the tool exits or fails.
                            return;
                        }
                        else
                        {
                            this.Enabled = true;
                        }
                    }
                }
            }
            this.Enabled = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is cancelled when CheckDocument refuses: the user pressed Cancel, or a
            // requested save did not complete.
            if (!CheckDocument())
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Closes without asking. isSave writes the document quietly first. Otherwise the text is
        /// emptied and Modified cleared, so CheckDocument finds nothing to save when OnClosing
        /// runs.
        /// </summary>
        public void CloseForce(bool isSave)
        {


            if (isSave)
            {
                this.ExecuteAppAction(AppAction.FileSaveQuiet);
            }
            else
            {
                this.editor.Text = string.Empty;
                this.editor.Document.Modified = false;
            }

            this.Close();
        }

        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            // Only a Normal window updates the cached geometry, so maximized or minimized bounds
            // never replace the restored size and position saved in Dispose.
            if (WindowState == FormWindowState.Normal)
            {
                this.CREditor_Top = this.Top;
                this.CREditor_Left = this.Left;
            }
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                this.CREditor_Height = this.Height;
                this.CREditor_Width = this.Width;
            }
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape on the form closes it through the usual OnClosing check.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }



        private void editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape in the editor closes the form after a 200 ms pause. The pause runs on a
                // separate thread, and Invoke brings Close back to the UI thread.
                ThreadStart workerProcessThreadStart = delegate
                {
                    Thread.Sleep(200);
                    this.editor.Invoke((MethodInvoker)delegate
                     {
                         this.Close();
                     });
                };
                Thread t = new Thread(workerProcessThreadStart);
                t.Start();
            }
        }


        #region Service
        #region CallBack
        private CustomResolutionsManager.Interface.ICRPluginCallBack _pluginCallBack;
        /// <summary>
        /// Set when a plug-in manager drives this editor. PingManagerService resets it to null when
        /// the service stops answering.
        /// </summary>
        public CustomResolutionsManager.Interface.ICRPluginCallBack PluginCallBack
        {
            get { return _pluginCallBack; }
            set
            {
                _pluginCallBack = value;
                // New and Open are available only without a callback. Any assignment, including
                // the null set in PingManagerService, also marks the project as not default and
                // points ProjectPath at the default custom resolutions folder.
                fileNewMenuItem.Enabled = PluginCallBack == null;
                tsFileNew.Enabled = PluginCallBack == null;
                fileOpenMenuItem.Enabled = PluginCallBack == null;
                tsOpen.Enabled = PluginCallBack == null;
                UserPluginProject.isDefault = false;
                UserPluginProject.ProjectPath = ProductPathInfo.ProductPathInfo.DefaultCustomResolutionsPath;
            }
        }

        public string ServicePredicate
        {
            get;
            set;
        }
        #endregion
        public void UpdateNameForm()
        {
            // The title shows just the product name for a default project, otherwise the project
            // name followed by the product name.
            this.Text = UserPluginProject.isDefault ? Resources.TitleProduct : string.Format("{0} - {1}", UserPluginProject.Name, Resources.TitleProduct);
        }

        /// <summary>
        /// Creates a project through the callback service: the chosen template is written to a
        /// temporary file and registered with the service, and the registered file is then loaded.
        /// Returns true only when that file was loaded.
        /// </summary>
        public bool NewProjectService()
        {
            bool result = false;
            if (PingManagerService())
            {
                editor.Text = string.Empty;
                string errorMsg = string.Empty;
                bool editName = false;
                // editName is true after the first pass, so any repeat of the dialog opens in
                // edit-name mode. The loop repeats while errorMsg is non-empty: a refused
                // registration sets it after its message, and each pass starts with it empty.
                do
                {
                    MasterPlugin pDlg = new MasterPlugin(false,editName, PluginCallBack, 0) { Owner = this };
                    editName = true;
                    errorMsg = string.Empty;
                    if (pDlg.ShowDialog() == DialogResult.OK)
                    {
                        UpdateNameForm();
                        string initName = new string(UserPluginProject.Name.Where(l => Char.IsLetterOrDigit(l)).ToArray());
                        string _path = string.Empty;
                        string guid = Guid.NewGuid().ToString();

                        // The filled template goes first to a uniquely named Plugin file with the
                        // current ticks in the program's project folder. RegisterProject receives
                        // that path by ref and can return a different one, and it returns the
                        // project folder in _path.
                        string tempPath = Path.Combine(Program.ProjectPath, string.Format("Plugin{0}.cs", DateTime.Now.Ticks));
                        File.WriteAllText(tempPath, pDlg.Templates[pDlg.cmbTemplates.Items[pDlg.cmbTemplates.SelectedIndex].ToString()].Replace("{T0}", initName).Replace("{T1}", Guid.NewGuid().ToString()).Replace("{T2}", UserPluginProject.Name).Replace("{T3}", guid).Replace("{T4}", UserPluginProject.Description).Replace("{T5}", UserPluginProject.Vendor));
                        string _tempPath = tempPath;
                        if (PluginCallBack.RegisterProject(ref _tempPath, UserPluginProject.Name, UserPluginProject.Vendor, UserPluginProject.Description, guid, out _path))
                        {

                            if (File.Exists(_tempPath))
                            {

                                UserPluginProject.ProjectPath = _path;
                                editor.Document.LoadFile(_tempPath);
                                // The document, the save dialog and the open dialog all share the
                                // registered file's path.
                                editor.Document.Filename = saveFileDialog.FileName = openFileDialog.FileName = _tempPath;
                                result = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Resources.MsgFailCreateProject, Resources.TitleProduct);
                            errorMsg = Resources.MsgFailCreateProject;
                        }
                        // The temporary file is deleted on every pass, whether or not registration
                        // succeeded. Delete errors are ignored.
                        try
                        {
                            File.Delete(tempPath);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        break;
                    }
                } while (!string.IsNullOrWhiteSpace(errorMsg));
            }

            return result;
        }

        /// <summary>
        /// Loads a file named by the manager and enables export. Returns false when the file is
        /// missing or loading throws.
        /// </summary>
        public bool OpenFileService(string FilePath)
        {
            if (File.Exists(FilePath))
            {
                // Both dialogs point at the file, so a later Save As or Open starts from it.
                this.saveFileDialog.FileName = this.openFileDialog.FileName = FilePath;
                try
                {
                    DateTime now = DateTime.Now;
                    this.editor.Document.LoadFile(this.openFileDialog.FileName);

                    fileExportMenuItem.Enabled = true;
                    fileExportExpressMenuItem.Enabled = true;

                    tsExportVS2010.Enabled = true;
                    tsExportVS2010Express.Enabled = true;
                    Trace.WriteLine("Document loaded in " + (DateTime.Now - now).ToString());
                    return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the callback service to replace the project's DLL with filePath. error receives the
        /// service's message, an exception message, or the not-started message when Ping fails.
        /// </summary>
        public bool ReplaceManagerService(string filePath, out string error)
        {
            bool result = false;
            if (PingManagerService())
            {
                try
                {
                    result = PluginCallBack.ReplaceProject(UserPluginProject.ProjectPath, filePath, out error);
                    if (result)
                    {
                        // After a successful replace, name, vendor and description are read back
                        // from the service into UserPluginProject, and the title is refreshed.
                        PluginCallBack.GetInfoProject(UserPluginProject.ProjectPath, out UserPluginProject.Name, out UserPluginProject.Vendor, out UserPluginProject.Description);
                        this.UpdateNameForm();
                    }
                }
                catch (Exception exc)
                {
                    error = exc.Message;
                    Trace.TraceError("Service Editor: {0}", exc.Message);
                }
            }
            else
            {
                error = Resources.MsgWCFNotStarted;
            }

            return result;
        }
        public void SaveManagerService()
        {
            // Saves the project through the service only when Ping succeeds. Exceptions are
            // traced, not rethrown.
            if (PingManagerService())
            {
                try
                {
                    PluginCallBack.SaveProject(UserPluginProject.ProjectPath);
                }
                catch (Exception exc)
                {
                    Trace.TraceError("Service Editor: {0}", exc.Message);
                }
            }
        }
        public bool PingManagerService()
        {
            // A Ping that throws clears PluginCallBack. Its setter then re-enables New and Open
            // and resets the project path, so later calls treat the service as absent. A callback
            // that returns false stays set.
            if (PluginCallBack != null)
            {
                try
                {
                    return PluginCallBack.Ping();
                }
                catch (Exception exc)
                {
                    Trace.TraceError("Service Editor: {0}", exc.Message);
                    PluginCallBack = null;
                }
            }
            return false;
        }

        #endregion
    }
}
