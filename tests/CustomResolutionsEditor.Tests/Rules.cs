/*
 * Tests of the editor's main form, driven through its menu and toolbar items, with every modal
 * dialog answered ahead of time from Ui's queue of expectations. Each test queues its answers
 * (file dialog, message box, New Project dialog) in the order the dialogs will come up, then
 * clicks, then checks Ui.AllAnswered, so a dialog that never appeared fails the test. EditorTest
 * clears settings, the sample file, plugins and project before each test and disposes every form
 * after it. Output goes under fresh Ui.Temp folders, so tests do not see each other's files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomResolutionsEditor.Model;
using CustomResolutionsEditor.View;
using CustomResolutionsManager.ViewModel;
using SimplesNet;
using Xunit;

/// <summary>The rules and error paths the jobs rest on.</summary>
public class Rules : EditorTest
{
    [Fact]
    public void SaveOfTheSampleFile_AsksForANameAndCancelLeavesItModified()
    {
        var target = Path.Combine(Ui.Temp(), "Named.cs");
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "class S { }";
            ed.Document.Modified = false;                      // not modified, but still the sample: Save asks anyway
            // Cancelling the Save As dialog: the form must then count the text as changed and
            // write nothing to the project's Plugin.cs.
            Ui.FileDialog(null);
            Ui.Click(m, "tsSave");
            Assert.True(Ui.AllAnswered());
            // Modified was set false just above, so true here shows the cancelled save marked the
            // sample as unsaved.
            Assert.True(ed.Document.Modified);
            Assert.False(File.Exists(Path.Combine(Ui.ProjectPath, "Plugin.cs")));
            // Saving again from the menu brings the dialog back, because the document still has no
            // name of its own; this time a path is typed in.
            Ui.FileDialog(target);
            Ui.Click(m, "fileSaveMenuItem");
            Assert.True(Ui.AllAnswered());
            Assert.Equal("class S { }", File.ReadAllText(target));
            Assert.Equal(target, ed.Document.Filename);
            Assert.False(ed.Document.Modified);
        }
    }

    [Fact]
    public void UnsavedChangesPrompt_CancelStops_NoGoesOn_YesSavesFirst()
    {
        var saved = Path.Combine(Ui.Temp(), "Draft.cs");
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            ed.Text = "draft";
            // Answers are taken from the queue in order, so each one is queued just before the
            // click that raises its prompt.
            Ui.MessageBox("Cancel");
            Ui.Click(m, "tsOpen");                             // Cancel: no Open dialog follows
            Ui.MessageBox("No");
            Ui.FileDialog(null);
            Ui.Click(m, "tsOpen");                             // No: the Open dialog, unsaved text kept
            Ui.MessageBox("Yes");
            Ui.FileDialog(null);
            // Yes asks for a Save As first; cancelling that must stop the Open as well, so no Open
            // dialog is queued for this click.
            Ui.Click(m, "tsOpen");                             // Yes with Save As cancelled: Open abandoned
            Ui.MessageBox("Yes");
            Ui.FileDialog(saved);
            Ui.FileDialog(null);
            Ui.Click(m, "tsOpen");                             // Yes: saved, then the Open dialog
            Assert.True(Ui.AllAnswered());
            // Only the last round wrote the file, and every Open dialog was cancelled, so the
            // editor still holds the draft.
            Assert.Equal("draft", File.ReadAllText(saved));
            Assert.Equal("draft", ed.Text);
        }
    }

    [Fact]
    public void OffScreenSavedPosition_FallsBackToTheCentre()
    {
        // The saved geometry is written to the registry before the form is made, with a position
        // far outside any screen.
        foreach (var v in new[] { "CREditor_Height=400", "CREditor_Width=600", "CREditor_Top=-5000", "CREditor_Left=-7000", "CREditor_WindowState=Normal" })
            RegHelpers.SaveRegistryString("Custom Resolutions", v.Split('=')[0], v.Split('=')[1]);
        var area = Screen.PrimaryScreen.WorkingArea;
        // For a 1920x1040 working area at 0,0 this gives (660, 320): (1920 - 600) / 2 and (1040 -
        // 400) / 2.
        var centre = new System.Drawing.Point((int)(area.Left + (area.Width - 600) / 2.0), (int)(area.Top + (area.Height - 400) / 2.0));
        using (var m = Ui.Main())
        {
            Assert.Equal(centre, m.Location);
            Assert.Equal(new System.Drawing.Size(600, 400), m.Size);
        }
        // Read after the form is disposed: the stored top must be the centred value, not the
        // off-screen -5000 that was loaded.
        string top = null;
        RegHelpers.ReadRegistryString("Custom Resolutions", "CREditor_Top", ref top);
        Assert.Equal(centre.Y.ToString(), top);
    }

    [Fact]
    public void CompileInTheCustomResolutionsFolder_NumbersDllsAndUpdatesThePlugin()
    {
        var source = Path.Combine(Ui.Temp(), "Plugin.cs");
        File.WriteAllText(source, "namespace Numbered\n{\n    public class C { }\n}\n");
        string folder;
        // source is passed by ref and read again below, so the path it holds after registration
        // decides where the DLLs are looked for.
        var vm = new CRManagerVM(null, false);
        Assert.True(vm.RegisterProject(ref source, "Numbered", "V", "D", Guid.NewGuid().ToString(), out folder));
        using (var m = Ui.Main())
        {
            Ui.FileDialog(source);
            Ui.Click(m, "fileOpenMenuItem");
            Assert.True(Ui.AllAnswered());
            // Two compiles, one from the menu and one from the toolbar. Inside a registered folder
            // each one writes the next numbered DLL, so the result is Numbered1 and Numbered2 and
            // never the plain name.
            Ui.Click(m, "mCompile");
            Ui.Click(m, "tsCompile");
            Assert.Empty(Ui.Get<ListView>(m, "errorsListView").Items);
        }
        var dir = Path.GetDirectoryName(source);
        Assert.True(File.Exists(Path.Combine(dir, "Numbered1.dll")));
        Assert.True(File.Exists(Path.Combine(dir, "Numbered2.dll")));
        Assert.False(File.Exists(Path.Combine(dir, "Numbered.dll")));
        // A new CRManagerVM reads the record, so this check does not rest on the first instance's
        // state; it must point at the latest DLL.
        Assert.Equal("Numbered2.dll", new CRManagerVM(null, false).CRManager.Find(folder).Dll);
    }

    [Fact]
    public void CompileElsewhere_ReplacesTheNamespaceDll()
    {
        using (var m = Ui.Main())
        {
            var file = Ui.Open(m, "namespace Again\n{\n    public class C { }\n}\n");
            Ui.Click(m, "mCompile");
            Ui.Click(m, "mCompile");
            // Outside the Custom Resolutions folder, the second compile overwrites the
            // namespace-named DLL instead of adding a numbered one.
            Assert.Equal(new[] { "Again.dll" }, Directory.GetFiles(Path.GetDirectoryName(file), "*.dll").Select(Path.GetFileName));
        }
    }

    [Fact]
    public void NewProject_EmptyNameRefused_ExistingPluginLoadedOnYesReplacedOnNo()
    {
        var loc = Ui.Temp();
        var existing = Path.Combine(loc, "Kept", "Plugin.cs");
        Directory.CreateDirectory(Path.GetDirectoryName(existing));
        using (var m = Ui.Main())
        {
            var ed = Ui.Editor(m);
            // The same dialog sequence runs once for each answer, and Plugin.cs is rewritten
            // before each round so both rounds start alike.
            foreach (var answer in new[] { "Yes", "No" })
            {
                File.WriteAllText(existing, "// mine");
                Form dialog = null;
                // The first OK is pressed with the name empty. The dialog is kept in a variable so
                // that the follow-up to the refusal box can fill in name and location and press OK
                // again.
                Ui.When("MasterPlugin", f => { dialog = f; Ui.Press(f, "OK"); });   // empty name
                Ui.MessageBox("OK", () => { Ui.Named<TextBox>(dialog, "txtName").Text = "Kept"; Ui.Named<TextBox>(dialog, "txtLocation").Text = loc; Ui.Press(dialog, "OK"); });
                Ui.MessageBox(answer);                                                    // Plugin.cs exists
                Ui.Click(m, "fileNewMenuItem");
                Assert.True(Ui.AllAnswered());
                // Yes loads the existing "// mine"; No replaces it with new project text.
                Assert.Equal(answer == "Yes", ed.Text == "// mine");
                // After line endings are made to match the editor's, the file equals the editor
                // text either way, so on No the new text was written over the old file.
                Assert.Equal(ed.Text, File.ReadAllText(existing).Replace("\r\n", "\n").Replace("\n", ed.Text.Contains("\r\n") ? "\r\n" : "\n"));
            }
        }
    }

    [Fact]
    public void NewProjectService_ReopensTheDialogAfterARefusedRegistration()
    {
        var taken = Path.Combine(Ui.Temp(), "Plugin.cs");
        File.WriteAllText(taken, "// taken");
        using (var vm = new CRManagerVM(null, true))
        using (var m = Ui.Main())
        {
            string folder;
            // Registering "Taken" first makes the manager refuse a second project with that name.
            Assert.True(vm.RegisterProject(ref taken, "Taken", "V", "D", Guid.NewGuid().ToString(), out folder));
            m.PluginCallBack = vm;
            Ui.NewProject("Taken");
            Ui.MessageBox("OK");                                              // the manager refused the name
            string shown = null;
            // The queue runs in order: "Taken", the refusal box, then the reopened dialog. There
            // check reads txtName before it is overwritten with "Fresh" and template 3 is chosen.
            Ui.NewProject("Fresh", 3, null, f => shown = Ui.Named<TextBox>(f, "txtName").Text);
            Assert.True(m.NewProjectService());
            Assert.True(Ui.AllAnswered());
            // Seen[1] is the second dialog answered, the refusal box.
            Assert.Contains(Ui.Res("MsgFailCreateProject"), Ui.Seen[1]);
            Assert.Equal("Taken", shown);                                     // reopened in edit-name mode
            Assert.Equal("Fresh", UserPluginProject.Name);
            Assert.Contains("Fresh", Ui.Editor(m).Text);
        }
    }

    [Fact]
    public void PingThatThrows_DropsTheCallbackAndReenablesNewAndOpen()
    {
        using (var vm = new CRManagerVM(null, false))
        using (var m = Ui.Main())
        {
            var file = Ui.Open(m, "class P { }");
            // Recorder's Calls list is read below to see which callback methods the form invoked.
            var cb = new Recorder(vm) { PingThrows = true };
            m.PluginCallBack = cb;
            // While a callback is set, Open is disabled.
            Assert.False(Ui.Get<ToolStripItem>(m, "fileOpenMenuItem").Enabled);
            Ui.Editor(m).Text = "class P { int i; }";
            // Saving pings the callback first. The ping throws, so the form must drop the
            // callback, skip SaveProject, enable New and Open again, and still write the file.
            Ui.Click(m, "fileSaveMenuItem");
            Assert.Null(m.PluginCallBack);
            Assert.Contains("Ping", cb.Calls);
            Assert.DoesNotContain("SaveProject", cb.Calls);
            Assert.True(Ui.Get<ToolStripItem>(m, "fileNewMenuItem").Enabled && Ui.Get<ToolStripItem>(m, "tsOpen").Enabled);
            Assert.Equal("class P { int i; }", File.ReadAllText(file));
        }
    }

    [Fact]
    public void CloseForce_SavesOrDiscardsAndClosesWithoutAPrompt()
    {
        foreach (var save in new[] { true, false })
        {
            // There is no using here: CloseForce has to dispose the form itself, and Pump waits up
            // to 15 s for that to happen.
            var m = Ui.Main();
            var file = Ui.Open(m, "class Q { }");
            Ui.Editor(m).Text = "class Q { int changed; }";
            m.CloseForce(save);
            Assert.True(Ui.Pump(() => m.IsDisposed));
            Assert.Equal(save ? "class Q { int changed; }" : "class Q { }", File.ReadAllText(file));
        }
    }
}
