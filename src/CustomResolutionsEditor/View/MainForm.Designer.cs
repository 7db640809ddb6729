using System.Drawing;
using System.Windows.Forms;

namespace CustomResolutionsEditor.View
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        private ToolStripSeparator editSeparatorMenuItem;
        private ToolStripMenuItem fileOpenMenuItem;
        private ToolStripMenuItem fileExportMenuItem;
        private ToolStripMenuItem fileExportExpressMenuItem;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem fileNewMenuItem;
        private ToolStripMenuItem fileSaveMenuItem;
        private ToolStripSeparator fileSeparator1;
        private ToolStripSeparator fileSeparator2;
        private ToolStripMenuItem filePrintMenuItem;
        private ToolStripMenuItem filePageSetupMenuItem;
        private ToolStripMenuItem filePrintPreviewMenuItem;
        private ToolStripSeparator fileSeparator3;
        private ToolStripMenuItem fileExitMenuItem;
        private StatusBarPanel positionPanel;
        private StatusBar statusBar;
        private StatusBarPanel languagePanel;
        private StatusBarPanel statePanel;
        private StatusBarPanel tokenPanel;
        private StatusBarPanel hierarchyLevelPanel;
        private StatusBarPanel messagePanel;
        private ToolStripMenuItem editRedoMenuItem;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ToolStripMenuItem editDeleteMenuItem;
        private ToolStripMenuItem editSelectAllMenuItem;
        private ToolStripMenuItem editCopyMenuItem;
        private ToolStripMenuItem editPasteMenuItem;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem editUndoMenuItem;
        private ToolStripMenuItem editCutMenuItem;
        private ToolStripSeparator editSeparator3MenuItem;
        private ToolStripMenuItem searchFindMenuItem;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor editor;
        private Panel controlContainerPanel;
        private ToolStripMenuItem toolsMenuItem;
        private ToolStripMenuItem toolsHighlightingStyleEditorMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem helpContentsMenuItem;
        private TabControl rightTabControl;
        private TabPage documentOutlineTabPage;
        private TreeView documentOutlineTreeView;
        private TabControl bottomTabControl;
        private TabPage errorsTabPage;
        private ListView errorsListView;
        private ColumnHeader lineColumnHeader;
        private ColumnHeader columnColumnHeader;
        private ColumnHeader messageColumnHeader;
        private Splitter verticalSplitter;
        private Splitter horizontalSplitter;
        private ToolStripMenuItem menuItem1;
        private ToolStripMenuItem mCompile;
        private ToolStripMenuItem mCompileDebug;
        private Panel uiToolBarDockAreaPanel;
        private ToolStrip TSMain;
        private ToolStripButton tsFileNew;
        private ToolStripButton tsOpen;
        private ToolStripButton tsSave;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsEditCut;
        private ToolStripButton tsEditCopy;
        private ToolStripButton tsEditPaste;
        private ToolStripButton tsEditDelete;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsEditUndo;
        private ToolStripButton tsEditRedo;
        private ToolStripButton tsSearchFindReplace;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsCompile;
        private ToolStripButton tsCompileDebug;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tsExportVS2010;
        private ToolStripButton tsExportVS2010Express;

        #endregion



        private MenuStrip mainMenu;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer visualStudio2005SyntaxEditorRenderer1 = new ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer();
            this.editSeparatorMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.fileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileExportExpressMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.filePrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filePageSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filePrintPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.positionPanel = new System.Windows.Forms.StatusBarPanel();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.languagePanel = new System.Windows.Forms.StatusBarPanel();
            this.statePanel = new System.Windows.Forms.StatusBarPanel();
            this.tokenPanel = new System.Windows.Forms.StatusBarPanel();
            this.hierarchyLevelPanel = new System.Windows.Forms.StatusBarPanel();
            this.messagePanel = new System.Windows.Forms.StatusBarPanel();
            this.editRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.editDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSeparator3MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.searchFindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mCompile = new System.Windows.Forms.ToolStripMenuItem();
            this.mCompileDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsHighlightingStyleEditorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.controlContainerPanel = new System.Windows.Forms.Panel();
            this.horizontalSplitter = new System.Windows.Forms.Splitter();
            this.bottomTabControl = new System.Windows.Forms.TabControl();
            this.errorsTabPage = new System.Windows.Forms.TabPage();
            this.errorsListView = new System.Windows.Forms.ListView();
            this.lineColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.columnColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.messageColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.rightTabControl = new System.Windows.Forms.TabControl();
            this.documentOutlineTabPage = new System.Windows.Forms.TabPage();
            this.documentOutlineTreeView = new System.Windows.Forms.TreeView();
            this.uiToolBarDockAreaPanel = new System.Windows.Forms.Panel();
            this.verticalSplitter = new System.Windows.Forms.Splitter();
            this.TSMain = new System.Windows.Forms.ToolStrip();
            this.tsFileNew = new System.Windows.Forms.ToolStripButton();
            this.tsOpen = new System.Windows.Forms.ToolStripButton();
            this.tsSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditCut = new System.Windows.Forms.ToolStripButton();
            this.tsEditCopy = new System.Windows.Forms.ToolStripButton();
            this.tsEditPaste = new System.Windows.Forms.ToolStripButton();
            this.tsEditDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEditUndo = new System.Windows.Forms.ToolStripButton();
            this.tsEditRedo = new System.Windows.Forms.ToolStripButton();
            this.tsSearchFindReplace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCompile = new System.Windows.Forms.ToolStripButton();
            this.tsCompileDebug = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsExportVS2010 = new System.Windows.Forms.ToolStripButton();
            this.tsExportVS2010Express = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.positionPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.languagePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tokenPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hierarchyLevelPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.messagePanel)).BeginInit();
            this.mainMenu.SuspendLayout();
            this.controlContainerPanel.SuspendLayout();
            this.bottomTabControl.SuspendLayout();
            this.errorsTabPage.SuspendLayout();
            this.rightTabControl.SuspendLayout();
            this.documentOutlineTabPage.SuspendLayout();
            this.uiToolBarDockAreaPanel.SuspendLayout();
            this.TSMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // editSeparatorMenuItem
            // 
            this.editSeparatorMenuItem.MergeIndex = 2;
            this.editSeparatorMenuItem.Name = "editSeparatorMenuItem";
            resources.ApplyResources(this.editSeparatorMenuItem, "editSeparatorMenuItem");
            // 
            // fileOpenMenuItem
            // 
            this.fileOpenMenuItem.Name = "fileOpenMenuItem";
            resources.ApplyResources(this.fileOpenMenuItem, "fileOpenMenuItem");
            this.fileOpenMenuItem.Click += new System.EventHandler(this.fileOpenMenuItem_Click);
            // 
            // fileExportMenuItem
            // 
            resources.ApplyResources(this.fileExportMenuItem, "fileExportMenuItem");
            this.fileExportMenuItem.Name = "fileExportMenuItem";
            this.fileExportMenuItem.Click += new System.EventHandler(this.fileExportMenuItem_Click);
            // 
            // fileExportExpressMenuItem
            // 
            resources.ApplyResources(this.fileExportExpressMenuItem, "fileExportExpressMenuItem");
            this.fileExportExpressMenuItem.Name = "fileExportExpressMenuItem";
            this.fileExportExpressMenuItem.Click += new System.EventHandler(this.fileExportExpressMenuItem_Click);
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileNewMenuItem,
            this.fileOpenMenuItem,
            this.fileSaveMenuItem,
            this.fileSeparator1,
            this.fileExportMenuItem,
            this.fileExportExpressMenuItem,
            this.fileSeparator2,
            this.filePrintMenuItem,
            this.filePageSetupMenuItem,
            this.filePrintPreviewMenuItem,
            this.fileSeparator3,
            this.fileExitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            // 
            // fileNewMenuItem
            // 
            this.fileNewMenuItem.Name = "fileNewMenuItem";
            resources.ApplyResources(this.fileNewMenuItem, "fileNewMenuItem");
            this.fileNewMenuItem.Click += new System.EventHandler(this.fileNewMenuItem_Click);
            // 
            // fileSaveMenuItem
            // 
            this.fileSaveMenuItem.Name = "fileSaveMenuItem";
            resources.ApplyResources(this.fileSaveMenuItem, "fileSaveMenuItem");
            this.fileSaveMenuItem.Click += new System.EventHandler(this.fileSaveMenuItem_Click);
            // 
            // fileSeparator1
            // 
            this.fileSeparator1.Name = "fileSeparator1";
            resources.ApplyResources(this.fileSeparator1, "fileSeparator1");
            // 
            // fileSeparator2
            // 
            this.fileSeparator2.Name = "fileSeparator2";
            resources.ApplyResources(this.fileSeparator2, "fileSeparator2");
            // 
            // filePrintMenuItem
            // 
            this.filePrintMenuItem.Name = "filePrintMenuItem";
            resources.ApplyResources(this.filePrintMenuItem, "filePrintMenuItem");
            this.filePrintMenuItem.Click += new System.EventHandler(this.filePrintMenuItem_Click);
            // 
            // filePageSetupMenuItem
            // 
            this.filePageSetupMenuItem.Name = "filePageSetupMenuItem";
            resources.ApplyResources(this.filePageSetupMenuItem, "filePageSetupMenuItem");
            this.filePageSetupMenuItem.Click += new System.EventHandler(this.filePageSetupMenuItem_Click);
            // 
            // filePrintPreviewMenuItem
            // 
            this.filePrintPreviewMenuItem.Name = "filePrintPreviewMenuItem";
            resources.ApplyResources(this.filePrintPreviewMenuItem, "filePrintPreviewMenuItem");
            this.filePrintPreviewMenuItem.Click += new System.EventHandler(this.filePrintPreviewMenuItem_Click);
            // 
            // fileSeparator3
            // 
            this.fileSeparator3.Name = "fileSeparator3";
            resources.ApplyResources(this.fileSeparator3, "fileSeparator3");
            // 
            // fileExitMenuItem
            // 
            this.fileExitMenuItem.Name = "fileExitMenuItem";
            resources.ApplyResources(this.fileExitMenuItem, "fileExitMenuItem");
            this.fileExitMenuItem.Click += new System.EventHandler(this.fileExitMenuItem_Click);
            // 
            // positionPanel
            // 
            resources.ApplyResources(this.positionPanel, "positionPanel");
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.positionPanel,
            this.languagePanel,
            this.statePanel,
            this.tokenPanel,
            this.hierarchyLevelPanel,
            this.messagePanel});
            this.statusBar.ShowPanels = true;
            // 
            // languagePanel
            // 
            resources.ApplyResources(this.languagePanel, "languagePanel");
            // 
            // statePanel
            // 
            resources.ApplyResources(this.statePanel, "statePanel");
            // 
            // tokenPanel
            // 
            resources.ApplyResources(this.tokenPanel, "tokenPanel");
            // 
            // hierarchyLevelPanel
            // 
            resources.ApplyResources(this.hierarchyLevelPanel, "hierarchyLevelPanel");
            // 
            // messagePanel
            // 
            this.messagePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.messagePanel, "messagePanel");
            // 
            // editRedoMenuItem
            // 
            resources.ApplyResources(this.editRedoMenuItem, "editRedoMenuItem");
            this.editRedoMenuItem.Name = "editRedoMenuItem";
            this.editRedoMenuItem.Click += new System.EventHandler(this.editRedoMenuItem_Click);
            // 
            // editDeleteMenuItem
            // 
            this.editDeleteMenuItem.Name = "editDeleteMenuItem";
            resources.ApplyResources(this.editDeleteMenuItem, "editDeleteMenuItem");
            this.editDeleteMenuItem.Click += new System.EventHandler(this.editDeleteMenuItem_Click);
            // 
            // editSelectAllMenuItem
            // 
            this.editSelectAllMenuItem.Name = "editSelectAllMenuItem";
            resources.ApplyResources(this.editSelectAllMenuItem, "editSelectAllMenuItem");
            this.editSelectAllMenuItem.Click += new System.EventHandler(this.editSelectAllMenuItem_Click);
            // 
            // editCopyMenuItem
            // 
            this.editCopyMenuItem.Name = "editCopyMenuItem";
            resources.ApplyResources(this.editCopyMenuItem, "editCopyMenuItem");
            this.editCopyMenuItem.Click += new System.EventHandler(this.editCopyMenuItem_Click);
            // 
            // editPasteMenuItem
            // 
            this.editPasteMenuItem.Name = "editPasteMenuItem";
            resources.ApplyResources(this.editPasteMenuItem, "editPasteMenuItem");
            this.editPasteMenuItem.Click += new System.EventHandler(this.editPasteMenuItem_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editUndoMenuItem,
            this.editRedoMenuItem,
            this.editSeparatorMenuItem,
            this.editCutMenuItem,
            this.editCopyMenuItem,
            this.editPasteMenuItem,
            this.editDeleteMenuItem,
            this.editSelectAllMenuItem,
            this.editSeparator3MenuItem,
            this.searchFindMenuItem});
            this.editMenuItem.Name = "editMenuItem";
            resources.ApplyResources(this.editMenuItem, "editMenuItem");
            // 
            // editUndoMenuItem
            // 
            resources.ApplyResources(this.editUndoMenuItem, "editUndoMenuItem");
            this.editUndoMenuItem.Name = "editUndoMenuItem";
            this.editUndoMenuItem.Click += new System.EventHandler(this.editUndoMenuItem_Click);
            // 
            // editCutMenuItem
            // 
            this.editCutMenuItem.Name = "editCutMenuItem";
            resources.ApplyResources(this.editCutMenuItem, "editCutMenuItem");
            this.editCutMenuItem.Click += new System.EventHandler(this.editCutMenuItem_Click);
            // 
            // editSeparator3MenuItem
            // 
            this.editSeparator3MenuItem.Name = "editSeparator3MenuItem";
            resources.ApplyResources(this.editSeparator3MenuItem, "editSeparator3MenuItem");
            // 
            // searchFindMenuItem
            // 
            resources.ApplyResources(this.searchFindMenuItem, "searchFindMenuItem");
            this.searchFindMenuItem.Name = "searchFindMenuItem";
            this.searchFindMenuItem.Click += new System.EventHandler(this.searchFindMenuItem_Click);
            // 
            // editor
            // 
            this.editor.AllowDrop = true;
            this.editor.BracketHighlightingVisible = true;
            resources.ApplyResources(this.editor, "editor");
            document1.Filename = "Plugin.cs";
            document1.LineModificationMarkingEnabled = true;
            document1.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
            this.editor.Document = document1;
            this.editor.IntelliPrompt.DropShadowEnabled = true;
            this.editor.IntelliPrompt.SmartTag.ClearOnDocumentModification = true;
            this.editor.IntelliPrompt.SmartTag.MultipleSmartTagsEnabled = false;
            this.editor.LineNumberMarginVisible = true;
            this.editor.Name = "editor";
            visualStudio2005SyntaxEditorRenderer1.ResetAllPropertiesOnSystemColorChange = false;
            this.editor.Renderer = visualStudio2005SyntaxEditorRenderer1;
            this.editor.AutoReplacePerformed += new ActiproSoftware.SyntaxEditor.AutoReplaceEventHandler(this.editor_AutoReplacePerformed);
            this.editor.CodeSnippetActivating += new ActiproSoftware.SyntaxEditor.CodeSnippetEventHandler(this.editor_CodeSnippetActivating);
            this.editor.CodeSnippetDeactivated += new ActiproSoftware.SyntaxEditor.CodeSnippetEventHandler(this.editor_CodeSnippetDeactivated);
            this.editor.CodeSnippetFieldActivated += new ActiproSoftware.SyntaxEditor.CodeSnippetFieldEventHandler(this.editor_CodeSnippetFieldActivated);
            this.editor.CodeSnippetFieldDeactivating += new ActiproSoftware.SyntaxEditor.CodeSnippetFieldEventHandler(this.editor_CodeSnippetFieldDeactivating);
            this.editor.CodeSnippetFieldModified += new ActiproSoftware.SyntaxEditor.CodeSnippetFieldEventHandler(this.editor_CodeSnippetFieldModified);
            this.editor.ContextMenuRequested += new ActiproSoftware.SyntaxEditor.ContextMenuRequestEventHandler(this.editor_ContextMenuRequested);
            this.editor.CutCopyDrag += new ActiproSoftware.SyntaxEditor.CutCopyDragEventHandler(this.editor_CutCopyDrag);
            this.editor.DocumentIndicatorAdded += new ActiproSoftware.SyntaxEditor.IndicatorEventHandler(this.editor_DocumentIndicatorAdded);
            this.editor.DocumentIndicatorRemoved += new ActiproSoftware.SyntaxEditor.IndicatorEventHandler(this.editor_DocumentIndicatorRemoved);
            this.editor.DocumentIndicatorResized += new ActiproSoftware.SyntaxEditor.IndicatorEventHandler(this.editor_DocumentIndicatorResized);
            this.editor.DocumentModifiedChanged += new System.EventHandler(this.editor_DocumentModifiedChanged);
            this.editor.DocumentSyntaxLanguageLoaded += new ActiproSoftware.SyntaxEditor.SyntaxLanguageEventHandler(this.editor_DocumentSyntaxLanguageLoaded);
            this.editor.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(this.editor_DocumentTextChanged);
            this.editor.DocumentUndoRedoStateChanged += new ActiproSoftware.SyntaxEditor.UndoRedoStateChangedEventHandler(this.editor_DocumentUndoRedoStateChanged);
            this.editor.IncrementalSearch += new ActiproSoftware.SyntaxEditor.IncrementalSearchEventHandler(this.editor_IncrementalSearch);
            this.editor.IntelliPromptMemberListClosing += new System.ComponentModel.CancelEventHandler(this.editor_IntelliPromptMemberListClosing);
            this.editor.IntelliPromptMemberListSelectedItemChanged += new System.EventHandler(this.editor_IntelliPromptMemberListSelectedItemChanged);
            this.editor.IntelliPromptSmartTagClicked += new System.EventHandler(this.editor_IntelliPromptSmartTagClicked);
            this.editor.KeyTyped += new ActiproSoftware.SyntaxEditor.KeyTypedEventHandler(this.editor_KeyTyped);
            this.editor.KeyTyping += new ActiproSoftware.SyntaxEditor.KeyTypingEventHandler(this.editor_KeyTyping);
            this.editor.OverwriteModeChanged += new System.EventHandler(this.editor_OverwriteModeChanged);
            this.editor.PasteDragDrop += new ActiproSoftware.SyntaxEditor.PasteDragDropEventHandler(this.editor_PasteDragDrop);
            this.editor.SelectedViewChanged += new System.EventHandler(this.editor_SelectedViewChanged);
            this.editor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.editor_SelectionChanged);
            this.editor.SmartIndent += new ActiproSoftware.SyntaxEditor.SmartIndentEventHandler(this.editor_SmartIndent);
            this.editor.TokenMouseEnter += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_TokenMouseEnter);
            this.editor.TokenMouseLeave += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_TokenMouseLeave);
            this.editor.TriggerActivated += new ActiproSoftware.SyntaxEditor.TriggerEventHandler(this.editor_TriggerActivated);
            this.editor.UserInterfaceUpdate += new System.EventHandler(this.editor_UserInterfaceUpdate);
            this.editor.ViewMouseDown += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_ViewMouseDown);
            this.editor.ViewMouseHover += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_ViewMouseHover);
            this.editor.ViewSplitAdded += new ActiproSoftware.SyntaxEditor.SyntaxEditorSplitEventHandler(this.editor_ViewSplitAdded);
            this.editor.ViewSplitMoved += new ActiproSoftware.SyntaxEditor.SyntaxEditorSplitEventHandler(this.editor_ViewSplitMoved);
            this.editor.ViewSplitRemoved += new ActiproSoftware.SyntaxEditor.SyntaxEditorSplitEventHandler(this.editor_ViewSplitRemoved);
            this.editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editor_KeyDown);
            // 
            // mainMenu
            // 
            this.mainMenu.BackColor = System.Drawing.SystemColors.Control;
            this.mainMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.menuItem1,
            this.toolsMenuItem,
            this.helpMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // menuItem1
            // 
            this.menuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCompile,
            this.mCompileDebug});
            this.menuItem1.Name = "menuItem1";
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // mCompile
            // 
            this.mCompile.Name = "mCompile";
            resources.ApplyResources(this.mCompile, "mCompile");
            this.mCompile.Click += new System.EventHandler(this.Compile_Click);
            // 
            // mCompileDebug
            // 
            this.mCompileDebug.Name = "mCompileDebug";
            resources.ApplyResources(this.mCompileDebug, "mCompileDebug");
            this.mCompileDebug.Click += new System.EventHandler(this.mCompileDebug_Click);
            // 
            // toolsMenuItem
            // 
            this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolsHighlightingStyleEditorMenuItem});
            this.toolsMenuItem.Name = "toolsMenuItem";
            resources.ApplyResources(this.toolsMenuItem, "toolsMenuItem");
            // 
            // toolsHighlightingStyleEditorMenuItem
            // 
            this.toolsHighlightingStyleEditorMenuItem.Name = "toolsHighlightingStyleEditorMenuItem";
            resources.ApplyResources(this.toolsHighlightingStyleEditorMenuItem, "toolsHighlightingStyleEditorMenuItem");
            this.toolsHighlightingStyleEditorMenuItem.Click += new System.EventHandler(this.toolsHighlightingStyleEditorMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
            // 
            // helpContentsMenuItem
            // 
            this.helpContentsMenuItem.Name = "helpContentsMenuItem";
            resources.ApplyResources(this.helpContentsMenuItem, "helpContentsMenuItem");
            this.helpContentsMenuItem.Click += new System.EventHandler(this.helpContentsMenuItem_Click);
            // 
            // controlContainerPanel
            // 
            this.controlContainerPanel.Controls.Add(this.editor);
            this.controlContainerPanel.Controls.Add(this.horizontalSplitter);
            this.controlContainerPanel.Controls.Add(this.bottomTabControl);
            resources.ApplyResources(this.controlContainerPanel, "controlContainerPanel");
            this.controlContainerPanel.Name = "controlContainerPanel";
            // 
            // horizontalSplitter
            // 
            resources.ApplyResources(this.horizontalSplitter, "horizontalSplitter");
            this.horizontalSplitter.Name = "horizontalSplitter";
            this.horizontalSplitter.TabStop = false;
            // 
            // bottomTabControl
            // 
            this.bottomTabControl.Controls.Add(this.errorsTabPage);
            resources.ApplyResources(this.bottomTabControl, "bottomTabControl");
            this.bottomTabControl.Name = "bottomTabControl";
            this.bottomTabControl.SelectedIndex = 0;
            // 
            // errorsTabPage
            // 
            this.errorsTabPage.Controls.Add(this.errorsListView);
            resources.ApplyResources(this.errorsTabPage, "errorsTabPage");
            this.errorsTabPage.Name = "errorsTabPage";
            // 
            // errorsListView
            // 
            this.errorsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lineColumnHeader,
            this.columnColumnHeader,
            this.messageColumnHeader});
            resources.ApplyResources(this.errorsListView, "errorsListView");
            this.errorsListView.FullRowSelect = true;
            this.errorsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.errorsListView.MultiSelect = false;
            this.errorsListView.Name = "errorsListView";
            this.errorsListView.UseCompatibleStateImageBehavior = false;
            this.errorsListView.View = System.Windows.Forms.View.Details;
            this.errorsListView.DoubleClick += new System.EventHandler(this.errorsListView_DoubleClick);
            // 
            // lineColumnHeader
            // 
            resources.ApplyResources(this.lineColumnHeader, "lineColumnHeader");
            // 
            // columnColumnHeader
            // 
            resources.ApplyResources(this.columnColumnHeader, "columnColumnHeader");
            // 
            // messageColumnHeader
            // 
            resources.ApplyResources(this.messageColumnHeader, "messageColumnHeader");
            // 
            // rightTabControl
            // 
            this.rightTabControl.Controls.Add(this.documentOutlineTabPage);
            resources.ApplyResources(this.rightTabControl, "rightTabControl");
            this.rightTabControl.Multiline = true;
            this.rightTabControl.Name = "rightTabControl";
            this.rightTabControl.SelectedIndex = 0;
            // 
            // documentOutlineTabPage
            // 
            this.documentOutlineTabPage.Controls.Add(this.documentOutlineTreeView);
            resources.ApplyResources(this.documentOutlineTabPage, "documentOutlineTabPage");
            this.documentOutlineTabPage.Name = "documentOutlineTabPage";
            // 
            // documentOutlineTreeView
            // 
            resources.ApplyResources(this.documentOutlineTreeView, "documentOutlineTreeView");
            this.documentOutlineTreeView.HideSelection = false;
            this.documentOutlineTreeView.Name = "documentOutlineTreeView";
            this.documentOutlineTreeView.DoubleClick += new System.EventHandler(this.documentOutlineTreeView_DoubleClick);
            // 
            // uiToolBarDockAreaPanel
            // 
            this.uiToolBarDockAreaPanel.Controls.Add(this.controlContainerPanel);
            this.uiToolBarDockAreaPanel.Controls.Add(this.verticalSplitter);
            this.uiToolBarDockAreaPanel.Controls.Add(this.rightTabControl);
            this.uiToolBarDockAreaPanel.Controls.Add(this.statusBar);
            resources.ApplyResources(this.uiToolBarDockAreaPanel, "uiToolBarDockAreaPanel");
            this.uiToolBarDockAreaPanel.Name = "uiToolBarDockAreaPanel";
            // 
            // verticalSplitter
            // 
            resources.ApplyResources(this.verticalSplitter, "verticalSplitter");
            this.verticalSplitter.Name = "verticalSplitter";
            this.verticalSplitter.TabStop = false;
            // 
            // TSMain
            // 
            this.TSMain.BackColor = System.Drawing.SystemColors.Control;
            this.TSMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.TSMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFileNew,
            this.tsOpen,
            this.tsSave,
            this.toolStripSeparator1,
            this.tsEditCut,
            this.tsEditCopy,
            this.tsEditPaste,
            this.tsEditDelete,
            this.toolStripSeparator2,
            this.tsEditUndo,
            this.tsEditRedo,
            this.tsSearchFindReplace,
            this.toolStripSeparator3,
            this.tsCompile,
            this.tsCompileDebug,
            this.toolStripSeparator4,
            this.tsExportVS2010,
            this.tsExportVS2010Express});
            this.TSMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.TSMain, "TSMain");
            this.TSMain.Name = "TSMain";
            // 
            // tsFileNew
            // 
            this.tsFileNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFileNew.Image = global::CustomResolutionsEditor.Properties.Resources._new;
            resources.ApplyResources(this.tsFileNew, "tsFileNew");
            this.tsFileNew.Name = "tsFileNew";
            this.tsFileNew.Tag = "FileNew";
            this.tsFileNew.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsOpen
            // 
            this.tsOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsOpen.Image = global::CustomResolutionsEditor.Properties.Resources.open;
            resources.ApplyResources(this.tsOpen, "tsOpen");
            this.tsOpen.Name = "tsOpen";
            this.tsOpen.Tag = "FileOpen";
            this.tsOpen.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsSave
            // 
            this.tsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSave.Image = global::CustomResolutionsEditor.Properties.Resources.save;
            resources.ApplyResources(this.tsSave, "tsSave");
            this.tsSave.Name = "tsSave";
            this.tsSave.Tag = "FileSave";
            this.tsSave.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsEditCut
            // 
            this.tsEditCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditCut.Image = global::CustomResolutionsEditor.Properties.Resources.cut;
            resources.ApplyResources(this.tsEditCut, "tsEditCut");
            this.tsEditCut.Name = "tsEditCut";
            this.tsEditCut.Tag = "EditCut";
            this.tsEditCut.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsEditCopy
            // 
            this.tsEditCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditCopy.Image = global::CustomResolutionsEditor.Properties.Resources.copy;
            resources.ApplyResources(this.tsEditCopy, "tsEditCopy");
            this.tsEditCopy.Name = "tsEditCopy";
            this.tsEditCopy.Tag = "EditCopy";
            this.tsEditCopy.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsEditPaste
            // 
            this.tsEditPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditPaste.Image = global::CustomResolutionsEditor.Properties.Resources.paste;
            resources.ApplyResources(this.tsEditPaste, "tsEditPaste");
            this.tsEditPaste.Name = "tsEditPaste";
            this.tsEditPaste.Tag = "EditPaste";
            this.tsEditPaste.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsEditDelete
            // 
            this.tsEditDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditDelete.Image = global::CustomResolutionsEditor.Properties.Resources.delete;
            resources.ApplyResources(this.tsEditDelete, "tsEditDelete");
            this.tsEditDelete.Name = "tsEditDelete";
            this.tsEditDelete.Tag = "EditDelete";
            this.tsEditDelete.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsEditUndo
            // 
            this.tsEditUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditUndo, "tsEditUndo");
            this.tsEditUndo.Image = global::CustomResolutionsEditor.Properties.Resources.undo;
            this.tsEditUndo.Name = "tsEditUndo";
            this.tsEditUndo.Tag = "EditUndo";
            this.tsEditUndo.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsEditRedo
            // 
            this.tsEditRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsEditRedo, "tsEditRedo");
            this.tsEditRedo.Image = global::CustomResolutionsEditor.Properties.Resources.redo;
            this.tsEditRedo.Name = "tsEditRedo";
            this.tsEditRedo.Tag = "EditRedo";
            this.tsEditRedo.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsSearchFindReplace
            // 
            this.tsSearchFindReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSearchFindReplace.Image = global::CustomResolutionsEditor.Properties.Resources.findReplace;
            resources.ApplyResources(this.tsSearchFindReplace, "tsSearchFindReplace");
            this.tsSearchFindReplace.Name = "tsSearchFindReplace";
            this.tsSearchFindReplace.Tag = "SearchFindReplace";
            this.tsSearchFindReplace.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsCompile
            // 
            this.tsCompile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCompile.Image = global::CustomResolutionsEditor.Properties.Resources.Build;
            resources.ApplyResources(this.tsCompile, "tsCompile");
            this.tsCompile.Name = "tsCompile";
            this.tsCompile.Tag = "Compile";
            this.tsCompile.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // tsCompileDebug
            // 
            this.tsCompileDebug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCompileDebug.Image = global::CustomResolutionsEditor.Properties.Resources.Play;
            resources.ApplyResources(this.tsCompileDebug, "tsCompileDebug");
            this.tsCompileDebug.Name = "tsCompileDebug";
            this.tsCompileDebug.Tag = "CompileDebug";
            this.tsCompileDebug.Click += new System.EventHandler(this.TSButtonsClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsExportVS2010
            // 
            this.tsExportVS2010.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsExportVS2010, "tsExportVS2010");
            this.tsExportVS2010.Name = "tsExportVS2010";
            this.tsExportVS2010.Click += new System.EventHandler(this.fileExportMenuItem_Click);
            // 
            // tsExportVS2010Express
            // 
            this.tsExportVS2010Express.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsExportVS2010Express, "tsExportVS2010Express");
            this.tsExportVS2010Express.Name = "tsExportVS2010Express";
            this.tsExportVS2010Express.Click += new System.EventHandler(this.fileExportExpressMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uiToolBarDockAreaPanel);
            this.Controls.Add(this.TSMain);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.positionPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.languagePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tokenPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hierarchyLevelPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.messagePanel)).EndInit();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.controlContainerPanel.ResumeLayout(false);
            this.bottomTabControl.ResumeLayout(false);
            this.errorsTabPage.ResumeLayout(false);
            this.rightTabControl.ResumeLayout(false);
            this.documentOutlineTabPage.ResumeLayout(false);
            this.uiToolBarDockAreaPanel.ResumeLayout(false);
            this.TSMain.ResumeLayout(false);
            this.TSMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void InitializeCustomComponent()
        {
            VisualLibrary.DawHelper dh = new VisualLibrary.DawHelper();
            this.mainMenu.ImageList = new System.Windows.Forms.ImageList();
            this.mainMenu.ImageList.ImageSize = new System.Drawing.Size((int)(24 / dh.PixelSize), (int)(24 / dh.PixelSize));
            this.TSMain.ImageScalingSize = new System.Drawing.Size((int)(24 / dh.PixelSize), (int)(24 / dh.PixelSize));

            this.tsFileNew.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Document_24").BitmapSrc;
            this.tsOpen.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Open_24").BitmapSrc;
            this.tsSave.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Save_24").BitmapSrc;
            this.tsEditCut.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Cut_24").BitmapSrc;
            this.tsEditCopy.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Copy_24").BitmapSrc;
            this.tsEditPaste.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Paste_24").BitmapSrc;
            this.tsEditDelete.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Delete_24").BitmapSrc;
            this.tsEditUndo.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Undo_24").BitmapSrc;
            this.tsEditRedo.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Redo_24").BitmapSrc;
            this.tsCompile.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Compile_24").BitmapSrc;
            this.tsCompileDebug.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Compile1_24").BitmapSrc;
            this.tsSearchFindReplace.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Find_24").BitmapSrc;
            this.tsExportVS2010.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("VS2010_24").BitmapSrc;
            this.tsExportVS2010Express.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("VS2010Express_24").BitmapSrc;

            this.fileNewMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Document_24").BitmapSrc;
            this.fileOpenMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Open_24").BitmapSrc;
            this.fileSaveMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Save_24").BitmapSrc;
            this.fileExportMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("VS2010_24").BitmapSrc;
            this.fileExportExpressMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("VS2010Express_24").BitmapSrc;
            this.filePrintMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Print_24").BitmapSrc;

            this.editUndoMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Undo_24").BitmapSrc;
            this.editRedoMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Redo_24").BitmapSrc;
            this.editCutMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Cut_24").BitmapSrc;
            this.editCopyMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Copy_24").BitmapSrc;
            this.editPasteMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Paste_24").BitmapSrc;
            this.editDeleteMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Delete_24").BitmapSrc;
            this.searchFindMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Find_24").BitmapSrc;
            this.mCompile.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Compile_24").BitmapSrc;
            this.mCompileDebug.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("Compile1_24").BitmapSrc;
            this.helpContentsMenuItem.Image = VisualLibrary.DpiAwareImage.ImageByImageCode("About_24").BitmapSrc;



        }
    }
}
