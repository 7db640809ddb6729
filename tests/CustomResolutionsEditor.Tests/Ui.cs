using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CustomResolutionsEditor.Model;
using CustomResolutionsEditor.View;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reflection, message pumping and the timer that answers modal dialogs, all on the test's thread.</summary>
static class Ui
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Get<T>(object o, string name)
    {
        for (var t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, All);
            if (f != null) return (T)f.GetValue(o is Type ? null : o);
            var p = t.GetProperty(name, All);
            if (p != null) return (T)p.GetValue(o is Type ? null : o);
        }
        throw new MissingMemberException(o.GetType().Name, name);
    }

    public static object Call(object o, string name, params object[] args)
    {
        for (var t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
        {
            var m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m != null)
            {
                try { return m.Invoke(o is Type ? null : o, args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
        }
        throw new MissingMethodException(o.GetType().Name, name);
    }

    public static Type EditorType(string name) => typeof(MainForm).Assembly.GetType(name);

    /// <summary>A string of the editor's Properties.Resources.</summary>
    public static string Res(string name) => Get<string>(EditorType("CustomResolutionsEditor.Properties.Resources"), name);

    public static string ProjectPath => Get<string>(EditorType("CustomResolutionsEditor.Program"), "ProjectPath");

    public static SyntaxEditor Editor(MainForm f) => Get<SyntaxEditor>(f, "editor");

    public static void Click(object form, string item) => Get<ToolStripItem>(form, item).PerformClick();

    /// <summary>Pumps messages until <paramref name="done"/> holds; false after the timeout.</summary>
    public static bool Pump(Func<bool> done, int ms = 15000)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.ElapsedMilliseconds > ms) return false;
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return true;
    }

    public static void Pump(int ms) { Pump(() => false, ms); }

    /// <summary>A MainForm made as Program.Main makes it (on a WinForms synchronization context), shown.</summary>
    public static MainForm Main()
    {
        if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        StartTimer();
        var f = new MainForm();
        f.Show();
        Pump(300);
        return f;
    }

    /// <summary>Fresh state for a test: no saved settings, no sample file, no plugins, no project.</summary>
    public static void Reset()
    {
        var home = Environment.GetEnvironmentVariable("HOME") ?? "";
        Assert.True(home.StartsWith(Path.GetTempPath()), "Run the tests with HOME set to a fresh temporary folder (they clear the editor's settings and plugins there).");
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Custom Resolutions", false);
        Directory.CreateDirectory(ProjectPath);
        File.Delete(Path.Combine(ProjectPath, "Plugin.cs"));
        var crPath = ProductPathInfo.ProductPathInfo.DefaultCustomResolutionsPath;
        foreach (var d in Directory.GetDirectories(crPath)) Directory.Delete(d, true);
        UserPluginProject.Name = UserPluginProject.Vendor = UserPluginProject.Description = string.Empty;
        UserPluginProject.ProjectPath = ProjectPath;
        UserPluginProject.isDefault = true;
        expected.Clear();
        answered.Clear();
        Seen.Clear();
        Stray.Clear();
        Allowed.Clear();
    }

    /// <summary>Disposes every form left open; fails the test if a dialog nobody expected had to be closed.</summary>
    public static void Cleanup()
    {
        foreach (var f in Application.OpenForms.Cast<Form>().ToArray())
            f.Dispose();
        Pump(100);
        expected.Clear();
        Assert.True(Stray.Count == 0, "Unexpected dialogs: " + string.Join(" | ", Stray));
    }

    // Expected dialogs, answered in order by the timer.
    static readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> expected = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
    static readonly HashSet<Form> answered = new HashSet<Form>();
    static readonly Dictionary<Form, Stopwatch> waiting = new Dictionary<Form, Stopwatch>();
    static System.Windows.Forms.Timer timer;
    /// <summary>Each answered dialog: its type and its message or caption.</summary>
    public static readonly List<string> Seen = new List<string>();
    /// <summary>Modal dialogs that no expectation matched within 8 s; closed so the test does not hang.</summary>
    public static readonly List<string> Stray = new List<string>();
    /// <summary>Dialogs that may come up (from the platform) and are closed at once when no expectation matches them.</summary>
    public static readonly List<Func<Form, bool>> Allowed = new List<Func<Form, bool>>();

    static void StartTimer()
    {
        if (timer == null)
        {
            timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += Tick;
        }
        timer.Start();
    }

    /// <summary>Answers the next open form that matches with <paramref name="act"/>, run from the message loop.</summary>
    public static void When(Func<Form, bool> match, Action<Form> act)
    {
        answered.RemoveWhere(f => f.IsDisposed || !f.Visible); // Mono reuses a file dialog's form
        expected.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, act));
        StartTimer();
    }

    public static void When(string typeName, Action<Form> act) => When(f => f.GetType().Name == typeName, act);

    /// <summary>Answers the next message box with the button captioned <paramref name="button"/> ("OK", "Yes", "No", "Cancel").</summary>
    public static void MessageBox(string button, Action after = null) =>
        When(IsMessageBox, f => { Press(f, button); after?.Invoke(); });

    public static bool IsMessageBox(Form f) => f.GetType().Name == "MessageBoxForm";

    static void Tick(object sender, EventArgs e)
    {
        var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !answered.Contains(f)).ToList();
        if (expected.Count > 0)
        {
            var next = expected.Peek();
            var form = open.LastOrDefault(next.Key);
            if (form != null)
            {
                expected.Dequeue();
                answered.Add(form);
                waiting.Remove(form);
                Seen.Add(form.GetType().Name + ": " + (IsMessageBox(form) ? MessageText(form) : form.Text));
                form.BeginInvoke(next.Value, form);
                return;
            }
        }
        foreach (var f in open.Where(f => Allowed.Any(a => a(f))))
        {
            Seen.Add("allowed " + f.GetType().Name + ": " + (IsMessageBox(f) ? MessageText(f) : f.Text));
            answered.Add(f);
            f.BeginInvoke((MethodInvoker)(() => { f.DialogResult = DialogResult.Cancel; f.Close(); }));
        }
        foreach (var f in open.Where(f => f.Modal && !Allowed.Any(a => a(f))))
        {
            if (!waiting.ContainsKey(f)) waiting[f] = Stopwatch.StartNew();
            if (waiting[f].ElapsedMilliseconds < 8000) continue;
            waiting.Remove(f);
            Stray.Add(f.GetType().Name + ": " + (IsMessageBox(f) ? MessageText(f) : f.Text));
            f.DialogResult = DialogResult.Cancel;
            f.Close();
        }
    }

    /// <summary>True when every expected dialog was answered within the time.</summary>
    public static bool AllAnswered(int ms = 15000) => Pump(() => expected.Count == 0, ms);

    /// <summary>What a message box says (Seen records it too).</summary>
    public static string MessageText(Form box)
    {
        foreach (var name in new[] { "msgbox_text", "text", "message" })
        {
            var f = box.GetType().GetField(name, All);
            if (f != null && f.GetValue(box) is string s) return s;
        }
        return box.Text;
    }

    public static IEnumerable<Control> Controls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

    public static T Find<T>(Control c, Func<T, bool> match = null) where T : Control => Controls(c).OfType<T>().First(x => match == null || match(x));

    public static T Named<T>(Control c, string name) where T : Control => Find<T>(c, x => x.Name == name);

    /// <summary>Presses the button whose caption (without &amp;) or name is <paramref name="button"/>.</summary>
    public static void Press(Form f, string button) =>
        Find<Button>(f, x => x.Text.Replace("&", "") == button || x.Name == button).PerformClick();

    /// <summary>Answers the next file dialog: types <paramref name="fileName"/> and presses Open/Save, or Cancel when null.</summary>
    public static void FileDialog(string fileName) => When(IsFileDialog, f =>
    {
        if (fileName == null) { Press(f, "Cancel"); return; }
        Find<ComboBox>(f, x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
        Find<Button>(f, x => x.Text.Replace("&", "") == "Open" || x.Text.Replace("&", "") == "Save").PerformClick();
    });

    public static bool IsFileDialog(Form f) => f.GetType().Name == "DialogForm" && Controls(f).Any(c => c.GetType().Name == "MWFFileView");

    /// <summary>Answers the New Project dialog: name, vendor, description, template, location (when shown), then OK.</summary>
    public static void NewProject(string name, int template = 0, string location = null, Action<Form> check = null) => When("MasterPlugin", f =>
    {
        check?.Invoke(f);
        Named<TextBox>(f, "txtName").Text = name;
        Named<TextBox>(f, "txtVendor").Text = "Vendor " + name;
        Named<TextBox>(f, "txtDescription").Text = "About " + name;
        ((MasterPlugin)f).cmbTemplates.SelectedIndex = template;
        if (location != null) Named<TextBox>(f, "txtLocation").Text = location;
        Press(f, "OK");
    });

    /// <summary>Runs <paramref name="act"/> with Control.ModifierKeys reporting <paramref name="keys"/> (Mono's X11 key state).</summary>
    public static void WithModifiers(Keys keys, Action act)
    {
        var driver = Get<object>(typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI"), "driver");
        var table = Get<byte[]>(Get<object>(driver.GetType(), "Keyboard"), "key_state_table");
        int[] vk = { (keys & Keys.Shift) != 0 ? 0x10 : -1, (keys & Keys.Control) != 0 ? 0x11 : -1 };
        foreach (var k in vk.Where(k => k >= 0)) table[k] |= 0x80;
        try { act(); }
        finally { foreach (var k in vk.Where(k => k >= 0)) table[k] &= 0x7f; }
    }

    /// <summary>Opens <paramref name="text"/> as Plugin.cs of a fresh folder through File > Open; the file's path.</summary>
    public static string Open(MainForm m, string text)
    {
        var file = Path.Combine(Temp(), "Plugin.cs");
        File.WriteAllText(file, text);
        FileDialog(file);
        Click(m, "fileOpenMenuItem");
        Assert.True(AllAnswered());
        return file;
    }

    public static string Temp()
    {
        var d = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "work", Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(d);
        return d;
    }
}

/// <summary>Base of every test: fresh state before, every form disposed after.</summary>
public abstract class EditorTest : IDisposable
{
    protected EditorTest() { Ui.Reset(); }

    public void Dispose() { Ui.Cleanup(); }
}
