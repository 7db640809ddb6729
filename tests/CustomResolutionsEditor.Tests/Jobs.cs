/*
 * Drives the editor's main form end to end: each fact builds a form, acts on its named menu items,
 * toolbar buttons, dialogs and editor, then checks the editor text, files on disk, registry values
 * or status-bar panels that result. Placement and highlighting style are kept per user under the
 * Custom Resolutions registry key, so E01, E07 and E12 write or read state that outlives a single
 * form. Pages, ToolProcess, Style and Flatten turn printing, the testing tool's process, the
 * keyword style and the outline tree into values the asserts can compare. Recorder wraps the
 * manager's callback so E19 can see which project calls the editor made.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CustomResolutionsEditor.Model;
using CustomResolutionsEditor.View;
using SimplesNet;
using Xunit;

/// <summary>One test per job of JOBS.md (E1–E19), through MainForm as the program joins it.</summary>
public class Jobs : EditorTest
{
    [Fact]
    public void E01_Start_RestoresWindowLoadsSampleAndAppliesSavedStyle()
    {
        // Each entry is split at '=' into value name and value; the saved left 50, top 40, width
        // 700 and height 500 come back as Rectangle(50, 40, 700, 500) in the bounds check below.
        foreach (var v in new[] { "CREditor_Height=500", "CREditor_Width=700", "CREditor_Top=40", "CREditor_Left=50", "CREditor_WindowState=Normal" })
            RegHelpers.SaveRegistryString("Custom Resolutions", v.Split('=')[0], v.Split('=')[1]);
        // The colour is stored as its ARGB integer in decimal text; the check below compares
        // ToArgb values because Color.Red and a colour read back from ARGB are not equal as Color
        // values.
        RegHelpers.SaveRegistryString(@"Custom Resolutions\Editor Style", "C#_KeywordStyle_fColor", Color.Red.ToArgb().ToString());
        RegHelpers.SaveRegistryString(@"Custom Resolutions\Editor Style", "C#_fontSize", "12");
        // At start the editor is expected to show exactly this text, as the text check below
        // requires.
        File.WriteAllText(Path.Combine(Ui.ProjectPath, "Plugin.cs"), "namespace Sample { }");
        // Values are captured inside the callback because the form is closed there, and the
        // asserts can run only after Main returns.
        Rectangle bounds = Rectangle.Empty; string text = null; float size = 0; Color keyword = Color.Empty; bool parts = false;
        Ui.When("MainForm", f =>
        {
            var m = (MainForm)f; var ed = Ui.Editor(m);
            bounds = m.Bounds; text = ed.Text; size = ed.Font.Size;
            keyword = ed.Document.Language.HighlightingStyles["KeywordStyle"].ForeColor;
            parts = new[] { "mainMenu", "TSMain", "errorsTabPage", "documentOutlineTabPage", "statusBar" }.All(n => Ui.Get<Control>(m, n).Visible);
            m.Close();
        });
        Ui.MessageBox("No");   // the sample file counts as unsaved
        // The program is started through its real entry point, so the placement, sample and style
        // are applied by its own start-up code.
        Ui.Call(typeof(MainForm).Assembly.EntryPoint.DeclaringType, "Main");
        Assert.True(Ui.AllAnswered());
        Assert.Equal(new Rectangle(50, 40, 700, 500), bounds);
        Assert.Equal("namespace Sample { }", text);
        Assert.Equal(12f, size);
        Assert.Equal(Color.Red.ToArgb(), keyword.ToArgb());
        Assert.True(parts);
    }

    [Fact]
    public void E02_New_FillsTemplateCreatesFolderAndSavesPlugin()
    {
        var loc = Ui.Temp();
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "unsaved";
            Ui.MessageBox("No");                                  // unsaved changes: don't save
            Ui.NewProject("My Renko-2", 6, loc);
            Ui.Click(m, "fileNewMenuItem");
            Assert.True(Ui.AllAnswered());
            var file = Path.Combine(loc, "My Renko-2", "Plugin.cs");
            Assert.Equal(file, ed.Document.Filename);
            Assert.True(File.Exists(file));
            // Line endings are normalised on both sides, so only the content is compared and not
            // the CRLF written on save.
            Assert.Equal(ed.Text.Replace("\r\n", "\n"), File.ReadAllText(file).Replace("\r\n", "\n"));
            // The name "My Renko-2" becomes the namespace MyRenko2: the space and the hyphen are
            // dropped, while the name itself stays as typed elsewhere in the text.
            Assert.Contains("namespace MyRenko2", ed.Text);
            Assert.Contains("My Renko-2", ed.Text);
            Assert.Contains("Vendor My Renko-2", ed.Text);
            // No template placeholder opening with {T may remain once the template is filled.
            Assert.DoesNotContain("{T", ed.Text);
            // A freshly created project counts as saved.
            Assert.False(ed.Document.Modified);
        }
    }

    [Fact]
    public void E03_Open_LoadsFileAndEnablesExport()
    {
        var file = Path.Combine(Ui.Temp(), "A.cs");
        File.WriteAllText(file, "class A { }");
        using (var m = Ui.Main())
        {
            // Changing the text makes the current document dirty, so opening another file first
            // asks about saving it.
            Ui.Editor(m).Text = "changed";
            Ui.MessageBox("No");
            Ui.FileDialog(file);
            Ui.Click(m, "tsOpen");
            Assert.True(Ui.AllAnswered());
            Assert.Equal("class A { }", Ui.Editor(m).Text);
            Assert.Equal(file, Ui.Editor(m).Document.Filename);
            // Both export commands are expected to be enabled once a file is loaded.
            Assert.True(Ui.Get<ToolStripItem>(m, "fileExportMenuItem").Enabled);
            Assert.True(Ui.Get<ToolStripItem>(m, "tsExportVS2010Express").Enabled);
        }
    }

    [Fact]
    public void E04_Save_WritesCrLf()
    {
        using (var m = Ui.Main())
        {
            var file = Ui.Open(m, "class B { }");
            var ed = Ui.Editor(m);
            // The text is set with bare LF endings so the saved file shows the conversion: the
            // three LFs come back as three CRLFs.
            ed.Text = "class B\n{\n}\n";
            Assert.True(ed.Document.Modified);
            Ui.Click(m, "fileSaveMenuItem");
            Assert.Equal("class B\r\n{\r\n}\r\n", File.ReadAllText(file));
            Assert.False(ed.Document.Modified);
        }
    }

    [Fact]
    public void E05_Export_WritesSolutionProjectAndNumberedFolder()
    {
        var target = Ui.Temp();
        using (var m = Ui.Main())
        {
            Ui.Open(m, "namespace Exp\n{\n    public class C { }\n}\n");
            // The same document is exported twice into one target: the first export takes the
            // folder Exp, named after the namespace, and the second finds it taken and uses Exp1.
            foreach (var folder in new[] { "Exp", "Exp1" })
            {
                // The picked path is the target joined with the FolderSelection resource text, yet
                // the export is expected directly under the target, as the checks show.
                Ui.FileDialog(Path.Combine(target, Ui.Res("FolderSelection")));
                Ui.Click(m, folder == "Exp" ? "fileExportMenuItem" : "tsExportVS2010Express");
                Assert.True(Ui.AllAnswered());
                // The listing of the target is the failure message, showing where the export went
                // instead.
                Assert.True(File.Exists(Path.Combine(target, folder, "Exp.sln")), string.Join(", ", Directory.GetFileSystemEntries(target)));
            }
        }
        // Both exports lay out the same tree: the .sln in the numbered folder, and Plugin.cs, the
        // .csproj and Properties/AssemblyInfo.cs in a subfolder named after the namespace.
        foreach (var folder in new[] { "Exp", "Exp1" })
        {
            var sln = File.ReadAllText(Path.Combine(target, folder, "Exp.sln"));
            Assert.Contains("Exp", sln);
            Assert.Contains("class C", File.ReadAllText(Path.Combine(target, folder, "Exp", "Plugin.cs")));
            Assert.Contains("Exp", File.ReadAllText(Path.Combine(target, folder, "Exp", "Exp.csproj")));
            Assert.Contains("Exp", File.ReadAllText(Path.Combine(target, folder, "Exp", "Properties", "AssemblyInfo.cs")));
        }
        // Only the toolbar's Express export, which wrote Exp1, is checked for the Express 2010
        // solution header.
        Assert.Contains("Visual C# Express 2010", File.ReadAllText(Path.Combine(target, "Exp1", "Exp.sln")));
    }

    [Fact]
    public void E06_PrintPreviewPagesText_PrintAndPageSetupSayNoPrinter()
    {
        using (var m = Ui.Main())
        {
            // 300 short lines need more than one page, so the program's paging must set
            // HasMorePages at least once.
            Ui.Editor(m).Text = string.Join("\n", Enumerable.Range(1, 300).Select(i => "line " + i));
            int pages = 0, again = 0;              // printing from the preview runs the pages again
            // Mono's preview control cannot lay out pages without a printer and says so; the program's own paging is driven here.
            Ui.Allowed.Add(f => Ui.IsMessageBox(f) && Ui.MessageText(f).Contains("printer"));
            // The document is paged twice in a row; the counts match only when each run starts
            // again from the first line.
            Ui.When("PrintPreviewDialog", f => { pages = Pages(((PrintPreviewDialog)f).Document); again = Pages(((PrintPreviewDialog)f).Document); f.Close(); });
            Ui.Click(m, "filePrintPreviewMenuItem");
            Assert.True(Ui.AllAnswered());
            // At least 2 pages, and fewer than 99: reaching the cap in Pages would mean
            // HasMorePages never turned false.
            Assert.InRange(pages, 2, 98);
            Assert.Equal(pages, again);
            // Print and page setup each end in the program's own message, and both resource texts
            // are checked after the two clicks.
            Ui.MessageBox("OK");
            Ui.Click(m, "filePrintMenuItem");
            Ui.MessageBox("OK");
            Ui.Click(m, "filePageSetupMenuItem");
            Assert.True(Ui.AllAnswered());
            Assert.Contains(Ui.Seen, s => s.Contains(Ui.Res("MsgCannotProceedWithPrint")));
            Assert.Contains(Ui.Seen, s => s.Contains(Ui.Res("MsgCannotProceedWithPageSetup")));
        }
    }

    /// <summary>Prints <paramref name="doc"/> page by page on a bitmap through its PrintPage handler; the number of pages.</summary>
    static int Pages(System.Drawing.Printing.PrintDocument doc)
    {
        // Every page gets the same margin rectangle inside the same 850 by 1100 page, so only the
        // program's line paging decides the count.
        using (var bmp = new Bitmap(850, 1100))
        using (var g = Graphics.FromImage(bmp))
        {
            int pages = 0;
            System.Drawing.Printing.PrintPageEventArgs e;
            // OnBeginPrint is raised once before the pages, as in a print job, so a handler that
            // resets its position runs before the first page.
            Ui.Call(doc, "OnBeginPrint", new System.Drawing.Printing.PrintEventArgs());
            do
            {
                // A new PrintPageEventArgs per page starts with HasMorePages false, so only the
                // handler can ask for another page.
                e = new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                Ui.Call(doc, "OnPrintPage", e);
            } while (++pages < 99 && e.HasMorePages);
            return pages;
        }
    }

    [Fact]
    public void E07_Exit_PromptsAndSavesWindowPlacement()
    {
        // Not in a using block: the form is expected to dispose itself once Exit goes through,
        // which the test waits for.
        var m = Ui.Main();
        m.WindowState = FormWindowState.Normal;
        m.Bounds = new Rectangle(30, 20, 640, 480);
        Ui.Editor(m).Text = "unsaved";
        // Cancel at the unsaved-changes prompt must keep the form open, and the wait before the
        // check gives a queued close time to happen.
        Ui.MessageBox("Cancel");
        Ui.Click(m, "fileExitMenuItem");
        Assert.True(Ui.AllAnswered());
        Ui.Pump(300);
        Assert.False(m.IsDisposed);
        // No discards the changes, so the form closes and saves its placement on the way out.
        Ui.MessageBox("No");
        Ui.Click(m, "fileExitMenuItem");
        Assert.True(Ui.AllAnswered() && Ui.Pump(() => m.IsDisposed));
        string w = null, h = null, state = null;
        RegHelpers.ReadRegistryString("Custom Resolutions", "CREditor_Width", ref w);
        RegHelpers.ReadRegistryString("Custom Resolutions", "CREditor_Height", ref h);
        RegHelpers.ReadRegistryString("Custom Resolutions", "CREditor_WindowState", ref state);
        // The registry holds the 640 by 480 size set above and the Normal state.
        Assert.Equal(new[] { "640", "480", "Normal" }, new[] { w, h, state });
        var n = Ui.Main();                           // Esc in the editor closes an unchanged document without a prompt
        // The document of the new form was never changed, so Escape must close it with no prompt
        // to answer.
        Ui.Call(Ui.Editor(n), "OnKeyDown", new KeyEventArgs(Keys.Escape));
        Assert.True(Ui.Pump(() => n.IsDisposed));
    }

    [Fact]
    public void E08_EditCommands_GoThroughDocumentAndEnableUndoRedo()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            // Undo menu, undo button, redo menu and redo button, each as 1 when enabled: "1,1,0,0"
            // means undo is available and redo is not.
            Func<string> states = () => string.Join(",", new[] { "editUndoMenuItem", "tsEditUndo", "editRedoMenuItem", "tsEditRedo" }.Select(n => Ui.Get<ToolStripItem>(m, n).Enabled ? "1" : "0"));
            Assert.Equal("0,0,0,0", states());
            // Setting Text counts as one undoable step, so undo empties the editor.
            ed.Text = "hello world";
            Assert.Equal("1,1,0,0", states());
            Ui.Click(m, "editUndoMenuItem");
            Assert.Equal("", ed.Text);
            Assert.Equal("0,0,1,1", states());
            Ui.Click(m, "tsEditRedo");
            Assert.Equal("1,1,0,0", states());
            // Offsets 5 to 11 of "hello world" are " world", the space included, so the cut leaves
            // "hello".
            ed.SelectedView.Selection.SelectRange(new TextRange(5, 11));
            Ui.Click(m, "editCutMenuItem");
            Assert.Equal("hello", ed.Text);
            Ui.Click(m, "tsEditUndo");
            Assert.Equal("hello world", ed.Text);
            Assert.True(Ui.Get<ToolStripItem>(m, "editRedoMenuItem").Enabled);
            Ui.Click(m, "editRedoMenuItem");
            Assert.Equal("hello", ed.Text);
            Ui.Click(m, "editSelectAllMenuItem");
            Ui.Click(m, "tsEditCopy");
            // After select all and copy the clipboard holds "hello"; pasting at offset 5, the end,
            // gives "hellohello".
            ed.Caret.Offset = 5;
            Ui.Click(m, "editPasteMenuItem");
            Assert.Equal("hellohello", ed.Text);
            // Deleting offsets 0 to 5 removes the first "hello", and undo restores it.
            ed.SelectedView.Selection.SelectRange(new TextRange(0, 5));
            Ui.Click(m, "editDeleteMenuItem");
            Assert.Equal("hello", ed.Text);
            Ui.Click(m, "editUndoMenuItem");
            Assert.Equal("hellohello", ed.Text);
        }
    }

    [Fact]
    public void E09_FindReplace_FindsWrapsReplacesAndReportsInStatusBar()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            // "foo" sits at offsets 0 and 8.
            ed.Text = "foo one foo two";
            ed.Caret.Offset = 0;
            Ui.Click(m, "tsSearchFindReplace");
            var form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "FindReplaceForm");
            var status = Ui.Get<StatusBarPanel>(m, "messagePanel");
            Ui.Named<TextBox>(form, "findTextBox").Text = "foo";
            Ui.Press(form, "findNextButton");
            Assert.Equal(new TextRange(0, 3), ed.SelectedView.Selection.TextRange);
            Assert.Equal(string.Format(Ui.Res("StatusBarMessage_Find"), "foo"), status.Text);
            // Find next goes to 8, then wraps back to 0, and the wrap is reported in the status
            // bar as passing the document end.
            Ui.Press(form, "findNextButton");
            Assert.Equal(8, ed.SelectedView.Selection.FirstOffset);
            Ui.Press(form, "findNextButton");
            Assert.Equal(0, ed.SelectedView.Selection.FirstOffset);
            Assert.Equal(Ui.Res("StatusBarMessage_PastDocumentEnd"), status.Text);
            Ui.Named<TextBox>(form, "replaceTextBox").Text = "bar";
            // Replace acts on the current match at 0, so only the first foo changes; replace all
            // then changes the one at 8.
            Ui.Press(form, "replaceButton");
            Assert.StartsWith("bar one", ed.Text);
            Assert.Equal(string.Format(Ui.Res("StatusBarMessage_Replace"), "foo", "bar"), status.Text);
            Ui.Press(form, "replaceAllButton");
            Assert.Equal("bar one bar two", ed.Text);
            // A search for text that is absent raises a message and leaves the status bar showing
            // the last replace.
            Ui.Named<TextBox>(form, "findTextBox").Text = "absent";
            Ui.MessageBox("OK");
            Ui.Press(form, "findNextButton");
            Assert.True(Ui.AllAnswered());
            Assert.Equal(string.Format(Ui.Res("StatusBarMessage_Replace"), "foo", "bar"), status.Text);
        }
    }

    [Fact]
    public void E10_Compile_BuildsNamespaceDll_ListsErrorsAndDoubleClickSelectsThem()
    {
        using (var m = Ui.Main())
        {
            // The dll is named after the declared namespace, CompOk, even with a comment holding
            // braces ahead of it, and is written beside the source file.
            var file = Ui.Open(m, "// header {x}\nnamespace CompOk\n{\n    public class C { }\n}\n");
            Ui.Click(m, "mCompile");
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(file), "CompOk.dll")));
            var ed = Ui.Editor(m);
            ed.Text = "namespace CompBad\n{\n    public class C { int x = y; }\n}\n";
            Ui.Click(m, "tsCompile");
            // The main form must be enabled again after a failed compile.
            Assert.True(m.Enabled);
            var list = Ui.Get<ListView>(m, "errorsListView");
            Assert.NotEmpty(list.Items);
            var item = list.Items[0];
            Assert.Equal("3", item.SubItems[0].Text);
            item.Selected = true;
            Ui.Call(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(ed.Text.IndexOf("y;"), ed.SelectedView.Selection.StartOffset);
        }
    }

    [Fact]
    public void E11_CompileAndTest_RunsTestingToolAndComesBackWhenItExits()
    {
        using (var m = Ui.Main())
        {
            var file = Ui.Open(m, "namespace Tested\n{\n    public class C { }\n}\n");
            var dll = Path.Combine(Path.GetDirectoryName(file), "Tested.dll");
            string cmd = null; bool disabled = false, running = false;
            // While the InfoForm is up the main form must be disabled; the tool's process for this
            // dll must appear and keep the same id after a further wait, and killing it is what
            // lets the editor come back.
            Ui.When("InfoForm", f =>
            {
                disabled = !m.Enabled;
                int pid = 0;
                Ui.Pump(() => (pid = ToolProcess(dll, out cmd)) != 0, 15000);
                Ui.Pump(1500);
                running = pid != 0 && ToolProcess(dll, out cmd) == pid;     // still up: it loaded the dll and shows its window
                if (running) System.Diagnostics.Process.GetProcessById(pid).Kill();
            });
            Ui.Click(m, "mCompileDebug");
            Assert.True(Ui.AllAnswered(20000));
            // Once the tool has exited, the main form is enabled again and no InfoForm remains
            // open.
            Assert.True(Ui.Pump(() => m.Enabled && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "InfoForm")));
            Assert.True(disabled && running);
            Assert.Contains("CustomResolutionsTestingTools.exe", cmd);
            // Quotes are stripped so the check holds whether or not the path argument was quoted.
            Assert.Contains("/path:" + dll, cmd.Replace("\"", ""));
        }
    }

    /// <summary>The id of the running testing tool started for <paramref name="dll"/>, else 0.</summary>
    static int ToolProcess(string dll, out string cmd)
    {
        cmd = null;
        // Each numeric directory under /proc is a process id, and its cmdline file holds the
        // arguments separated by NUL bytes, turned into spaces here.
        foreach (var d in Directory.GetDirectories("/proc"))
        {
            int pid;
            if (!int.TryParse(Path.GetFileName(d), out pid)) continue;
            // A process can exit between the listing and the read, so a failed read just skips it.
            try { cmd = File.ReadAllText(Path.Combine(d, "cmdline")).Replace('\0', ' '); } catch (Exception) { continue; }
            if (cmd.Contains("CustomResolutionsTestingTools.exe") && cmd.Contains(dll)) return pid;
        }
        // cmd is reset so a miss gives null rather than the last process's command line.
        cmd = null;
        return 0;
    }

    [Fact]
    public void E12_HighlightingStyleEditor_AppliesSavesAndReloadsStyle()
    {
        string face = null;
        Point dlgPos = Point.Empty, expectedPos = Point.Empty;
        using (var m = Ui.Main())
        {
            Ui.When("EditorOptionsForm", f =>
            {
                f.Location = new Point(140, 90);                   // the colour dialogs follow the form
                var back = Ui.Named<PowerLanguage.Editor.windows.ColorButton>(f, "backColorButton");
                dlgPos = back.ColorDlgPos;
                // The colour dialog is expected at the back-colour button's position within its
                // parent plus the form's location.
                expectedPos = new Point(back.Left + f.Left, back.Top + f.Top);
                var styles = Ui.Named<ListBox>(f, "styleListBox");
                // The list items are HighlightingStyle objects, and the keyword style is found by
                // its Key.
                styles.SelectedIndex = styles.Items.Cast<HighlightingStyle>().ToList().FindIndex(s => s.Key == "KeywordStyle");
                var fore = Ui.Named<Button>(f, "foreColorButton");
                ((PowerLanguage.Editor.windows.ColorButton)fore).Color = Color.Red;
                // Red is set on the button before the click; because the dialog opens with the
                // button's colour and is answered OK, red stays the chosen colour.
                fore.PerformClick();                               // the colour dialog, answered OK below
                Ui.Named<CheckBox>(f, "boldCheckBox").Checked = true;
                var faces = Ui.Named<ComboBox>(f, "defaultFontFaceComboBox");
                faces.SelectedIndex = 0;
                face = faces.SelectedItem.ToString();
                var sizes = Ui.Named<ComboBox>(f, "defaultFontSizeComboBox");
                sizes.SelectedIndex = sizes.FindStringExact("12");
                Ui.Press(f, "okButton");
            });
            // Every DialogForm other than a file dialog, here the colour dialog opened above, is
            // answered with OK.
            Ui.When(f => f.GetType().Name == "DialogForm" && !Ui.IsFileDialog(f), f => Ui.Press(f, "OK"));
            Ui.Click(m, "toolsHighlightingStyleEditorMenuItem");
            Assert.True(Ui.AllAnswered());
            Assert.Equal(expectedPos, dlgPos);
            // -65536 is Color.Red.ToArgb(), 0xFFFF0000 read as a signed int, followed by bold
            // True, size 12 and the first font face in the list.
            Assert.Equal("-65536 True 12 " + face, Style(m));
        }
        using (var next = Ui.Main())
            Assert.Equal("-65536 True 12 " + face, Style(next));    // the next start applies them again
    }

    /// <summary>The keyword style's colour (ARGB) and boldness, and the editor's font size and face.</summary>
    static string Style(MainForm m)
    {
        var ed = Ui.Editor(m);
        var k = ed.Document.Language.HighlightingStyles["KeywordStyle"];
        // Bold is a DefaultableBoolean, so only an explicit True counts; the parts are joined by
        // spaces as colour, bold, size and face.
        return k.ForeColor.ToArgb() + " " + (k.Bold == ActiproSoftware.ComponentModel.DefaultableBoolean.True) + " " + ed.Font.Size + " " + ed.Font.Name;
    }

    [Fact]
    public void E13_About_ShowsAboutWindow()
    {
        using (var m = Ui.Main())
        {
            Ui.When("AboutForm", f => Ui.Press(f, "OK"));
            Ui.Click(m, "helpContentsMenuItem");
            Assert.True(Ui.AllAnswered());
            // The first message seen is the about window, and it carries the product title.
            Assert.Contains(Ui.Res("TitleProduct"), Ui.Seen[0]);
        }
    }

    [Fact]
    public void E14_SyntaxErrors_ListedAfterParseAndDoubleClickSelects()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "class A\n{\n    void M() { int x = 1 }\n}\n";
            var list = Ui.Get<ListView>(m, "errorsListView");
            Assert.True(Ui.Pump(() => list.Items.Count > 0));
            var item = list.Items[0];
            Assert.Equal("3", item.SubItems[0].Text);
            var at = (TextRange)item.Tag;
            // The column shown is 1-based: the error's start character plus one.
            Assert.Equal(ed.Document.OffsetToPosition(at.StartOffset).Character + 1, int.Parse(item.SubItems[1].Text));
            Assert.NotEmpty(item.SubItems[2].Text);
            item.Selected = true;
            Ui.Call(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(at.StartOffset, ed.SelectedView.Selection.FirstOffset);
            // Valid text empties the list once it is parsed again.
            ed.Text = "class A { }";
            Assert.True(Ui.Pump(() => list.Items.Count == 0));
        }
    }

    [Fact]
    public void E15_DocumentOutline_ShowsMembersAndDoubleClickMovesCaret()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "namespace N\n{\n    class C\n    {\n        void Run() { }\n    }\n}\n";
            var tree = Ui.Get<TreeView>(m, "documentOutlineTreeView");
            // The Run node is looked up afresh on each call because the tree can be rebuilt after
            // a parse.
            Func<TreeNode> run = () => Flatten(tree.Nodes).FirstOrDefault(n => n.Text.Contains("Run"));
            Assert.True(Ui.Pump(() => run() != null));
            Assert.Contains(Flatten(tree.Nodes), n => n.Text.Contains("N"));
            Assert.Contains(Flatten(tree.Nodes), n => n.Text.Contains("C"));
            tree.SelectedNode = run();
            Ui.Call(tree, "OnDoubleClick", EventArgs.Empty);
            // Each node's Tag is its AST node, and double-clicking moves the caret to its
            // NavigationOffset, which must fall between the void keyword and the name.
            Assert.Equal(((IAstNode)run().Tag).NavigationOffset, ed.Caret.Offset);
            Assert.InRange(ed.Caret.Offset, ed.Text.IndexOf("void"), ed.Text.IndexOf("Run"));
        }
    }

    /// <summary>
    /// Depth first, each node ahead of its children, over the whole tree.
    /// </summary>
    static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes) =>
        nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));

    [Fact]
    public void E16_StatusBar_ShowsPositionLanguageAndToken()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "class A\n{\n    int x;\n}\n";
            ed.Caret.Offset = ed.Text.IndexOf("int");
            Ui.Pump(100);
            var position = Ui.Get<StatusBarPanel>(m, "positionPanel").Text;
            Assert.Contains(Ui.Res("Ln") + " 3", position);
            Assert.Contains(Ui.Res("Col") + " 5", position);
            Assert.Contains(Ui.Res("Ch") + " 5", position);
            Assert.Equal("C#", Ui.Get<StatusBarPanel>(m, "languagePanel").Text);
            Assert.EndsWith(" (*)", Ui.Get<StatusBarPanel>(m, "tokenPanel").Text);
            Assert.NotEmpty(Ui.Get<StatusBarPanel>(m, "statePanel").Text);
            Assert.NotEmpty(Ui.Get<StatusBarPanel>(m, "hierarchyLevelPanel").Text);
        }
    }

    [Fact]
    public void E17_MarginClick_AddsBreakpointOnceCtrlCurrentStatementShiftClears()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "class A\n{\n    int x;\n}\n";
            var margin = Ui.Get<Control>(ed, "margin");
            // A left press at (2, 2) on the editor's margin control, raised directly through
            // OnMouseDown.
            Action click = () => Ui.Call(margin, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            ed.Caret.Offset = 0;
            Ui.MessageBox("OK");                               // no selection: the program's message
            click();
            Assert.True(Ui.AllAnswered());
            Assert.Contains(Ui.Res("MsgClickEditorSelectionLengthNone"), Ui.Seen[0]);
            ed.SelectedView.Selection.SelectRange(new TextRange(0, 5));
            // Two clicks over the same selection leave a single breakpoint, not two.
            click();
            click();
            Assert.Single(ed.Document.SpanIndicatorLayers["Breakpoint"]);
            // With Ctrl held the click sets the current-statement indicator instead of a
            // breakpoint.
            Ui.WithModifiers(Keys.Control, click);
            Assert.Single(ed.Document.SpanIndicatorLayers["Current statement"]);
            Assert.IsType<CurrentStatementSpanIndicator>(ed.Document.SpanIndicatorLayers["Current statement"].Single());
            // With Shift held the click clears the breakpoints.
            Ui.WithModifiers(Keys.Shift, click);
            Assert.Empty(ed.Document.SpanIndicatorLayers["Breakpoint"]);
        }
    }

    [Fact]
    public void E18_PasteSmartTagUndoes_DroppedFileAndSnippetInserted()
    {
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "abc ";
            Clipboard.SetText("PASTED");
            // The paste goes at offset 4, the end of "abc ".
            ed.Caret.Offset = 4;
            Ui.Click(m, "editPasteMenuItem");
            Assert.Equal("abc PASTED", ed.Text);
            var tag = Ui.Named<Button>(ed, "smartTagButton");
            tag.PerformClick();                                // the smart tag's menu is a small window of buttons
            Button undo = null;
            // All open forms are searched because the smart tag's menu is its own window.
            Assert.True(Ui.Pump(() => (undo = Application.OpenForms.Cast<Form>().SelectMany(Ui.Controls).OfType<Button>()
                .FirstOrDefault(b => b.Text == Ui.Res("UndothePasteOperation") && b.Visible)) != null));
            undo.PerformClick();
            Assert.True(Ui.Pump(() => ed.Text == "abc "), ed.Text);
            var dir = Ui.Temp();
            var txt = Path.Combine(dir, "notes.txt");
            File.WriteAllText(txt, "x");
            var snippet = Path.Combine(dir, "s.snippet");
            File.WriteAllText(snippet, "<?xml version=\"1.0\"?><CodeSnippets xmlns=\"http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet\"><CodeSnippet Format=\"1.0.0\"><Header><Title>t</Title><Shortcut>t</Shortcut></Header><Snippet><Code Language=\"csharp\"><![CDATA[SNIP();]]></Code></Snippet></CodeSnippet></CodeSnippets>");
            var box = Ui.Find<RichTextBox>(ed);
            // Both files are dropped at character 0: the text file inserts its path and the
            // snippet file its code, each ahead of what is already there, so the later drop ends
            // up first.
            foreach (var file in new[] { txt, snippet })
            {
                var at = box.PointToScreen(box.GetPositionFromCharIndex(0));
                var data = new DataObject(DataFormats.FileDrop, new[] { file });
                Ui.Call(box, "OnDragDrop", new DragEventArgs(data, 0, at.X + 1, at.Y + 1, DragDropEffects.Copy, DragDropEffects.Copy));
            }
            Assert.Equal("SNIP();" + txt + "abc ", ed.Text);
        }
    }

    [Fact]
    public void E19_ServiceMode_NewSaveCompileOpenThroughTheManager()
    {
        // The manager's view model is the real callback target, wrapped below by Recorder.
        using (var vm = new CustomResolutionsManager.ViewModel.CRManagerVM(null, true))
        using (var m = Ui.Main())
        {
            var cb = new Recorder(vm);
            m.PluginCallBack = cb;
            // With a callback set, neither the New menu item nor the Open button may be enabled.
            Assert.False(Ui.Get<ToolStripItem>(m, "fileNewMenuItem").Enabled || Ui.Get<ToolStripItem>(m, "tsOpen").Enabled);
            Ui.NewProject("Svc One");
            Assert.True(m.NewProjectService());
            Assert.True(Ui.AllAnswered());
            var ed = Ui.Editor(m);
            // The new project lives in the custom-resolutions folder under the path the manager
            // registered for it.
            var dir = Path.Combine(ProductPathInfo.ProductPathInfo.DefaultCustomResolutionsPath, UserPluginProject.ProjectPath);
            Assert.Equal(Path.Combine(dir, "Plugin.cs"), ed.Document.Filename);
            Assert.Contains("Svc One", ed.Text);
            ed.Text += "// edited\n";
            Ui.Click(m, "fileSaveMenuItem");
            Assert.Contains("// edited", File.ReadAllText(Path.Combine(dir, "Plugin.cs")));
            // Saving in service mode also reports the save to the manager.
            Assert.Contains("SaveProject", cb.Calls);
            vm.CRManager.Find(UserPluginProject.ProjectPath).Name = "Renamed";   // renamed in the manager meanwhile
            // A clean compile hands the result over through ReplaceProject and leaves a dll in the
            // project folder.
            Ui.Click(m, "mCompile");
            Assert.Empty(Ui.Get<ListView>(m, "errorsListView").Items);
            Assert.Contains("ReplaceProject", cb.Calls);
            Assert.NotEmpty(Directory.GetFiles(dir, "*.dll"));
            Assert.Equal("Renamed - " + Ui.Res("TitleProduct"), m.Text);        // name and title refreshed from GetInfoProject
            using (var other = Ui.Main())
            {
                other.PluginCallBack = cb;
                // OpenFileService answers true for an existing file, whose text then fills the
                // editor, and false for a missing one.
                Assert.True(other.OpenFileService(Path.Combine(dir, "Plugin.cs")));
                Assert.Contains("// edited", Ui.Editor(other).Text);
                Assert.False(other.OpenFileService(Path.Combine(dir, "Missing.cs")));
            }
        }
    }
}

/// <summary>The manager's callback as the host hands it in, recording each call; Ping may be made to throw.</summary>
public class Recorder : CustomResolutionsManager.Interface.ICRPluginCallBack
{
    /// <summary>
    /// Every call records its name and is then forwarded to inner, so the real manager still does
    /// the work.
    /// </summary>
    readonly CustomResolutionsManager.Interface.ICRPluginCallBack inner;
    public readonly System.Collections.Generic.List<string> Calls = new System.Collections.Generic.List<string>();
    public bool PingThrows;

    public Recorder(CustomResolutionsManager.Interface.ICRPluginCallBack inner) { this.inner = inner; }

    public bool RegisterProject(ref string path, string name, string vendor, string description, string guid, out string projectPath)
    { Calls.Add("RegisterProject"); return inner.RegisterProject(ref path, name, vendor, description, guid, out projectPath); }

    public bool ReplaceProject(string projectPath, string filePath, out string error)
    { Calls.Add("ReplaceProject"); return inner.ReplaceProject(projectPath, filePath, out error); }

    public bool GetInfoProject(string projectPath, out string name, out string vendor, out string description)
    { Calls.Add("GetInfoProject"); return inner.GetInfoProject(projectPath, out name, out vendor, out description); }

    public bool SaveProject(string projectPath) { Calls.Add("SaveProject"); return inner.SaveProject(projectPath); }

    public bool Ping()
    {
        Calls.Add("Ping");
        // Ping is recorded even when it throws, and inner is not pinged in that case.
        if (PingThrows) throw new InvalidOperationException("manager gone");
        return inner.Ping();
    }
}
