using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using net.welvevel.DataStore;
using net.welvevel.Encryption;
using webpasspro;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the program as a user would: starts wpp in a folder of its own, clicks, and reads the panel.
static class Ui
{
    /// <summary>
    /// Same order as the wizard fields: the seventh has four digits and the eighth ten.
    /// </summary>
    public static readonly string[] Answers = { "alice", "uncle bob", "carol", "blue", "vanilla", "rex", "1234", "5551234567", "smith" };

    // The program's own key, the one export.cs uses
    public static RsaSimple Key()
    {
        return new RsaSimple(32261, 93787, 3025662407, 1124561, 1144027901);
    }

    // A fresh LocalApplicationData; returns this user's WELVEVEL folder in it
    public static string NewHome()
    {
        // A unique folder per call, so each start finds no Profile.dat until a test writes one.
        string home = Path.Combine(Path.GetTempPath(), "wpp-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        return Path.Combine(home, "WELVEVEL", Environment.UserName);
    }

    public static wpp Start(List<string> boxes = null)
    {
        wpp w = null;
        Boxes(() => { w = new wpp(); w.Show(); Application.DoEvents(); }, boxes);
        return w;
    }

    // Runs a, closing each message box it shows; the boxes' texts are added to seen
    public static void Boxes(Action a, List<string> seen = null)
    {
        // A Forms timer ticks on the UI thread, so it still fires while a modal box runs its own
        // message loop.
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // The box is found by type name and its text is read from a non-public field.
                if (f.GetType().Name == "MessageBoxForm")
                {
                    if (seen != null) seen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
            }
        };
        t.Start();
        // The timer is stopped even if a step throws, so it cannot close boxes of a later test.
        try { a(); } finally { t.Stop(); t.Dispose(); }
    }

    public static IEnumerable<T> All<T>() where T : Control
    {
        // Only direct children of the panel are searched.
        return wpp.cApp.panel.Controls.OfType<T>();
    }

    public static Button Button(string text)
    {
        return All<Button>().Single(b => b.Text == text);
    }

    public static void Click(string text, List<string> boxes = null)
    {
        Boxes(() => { Button(text).PerformClick(); Application.DoEvents(); }, boxes);
    }

    public static string Text(string id)
    {
        return wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
    }

    public static bool Shows(string text)
    {
        return All<Control>().Any(c => c.Text == text);
    }

    public static MenuItem Menu(string text)
    {
        // Items yields a parent before its children, so Last picks the deepest or latest item with
        // that text.
        return Items(wpp.cApp.Menu.MenuItems).Last(m => m.Text == text);
    }

    static IEnumerable<MenuItem> Items(Menu.MenuItemCollection items)
    {
        foreach (MenuItem m in items)
        {
            yield return m;
            foreach (MenuItem sub in Items(m.MenuItems)) yield return sub;
        }
    }

    // The setup wizard from its first page to Done, with these answers
    public static void Wizard(string[] answers)
    {
        Click("Next"); Click("Next"); Click("Next");
        FilterTextBox[] fields = All<FilterTextBox>().ToArray();
        for (int i = 0; i < fields.Length; i++) fields[i].Text = answers[i];
        Click("Next");
        Click("Yes");
        Click("Done");
    }

    // A started program, with a profile made through the wizard
    public static wpp WithProfile(string[] answers = null)
    {
        // A new home each time, so the profile is made from these answers and not loaded from
        // disk.
        NewHome();
        wpp w = Start();
        Wizard(answers ?? Answers);
        return w;
    }

    public static Profile Profile(string[] answers = null)
    {
        wpp w = WithProfile(answers);
        Profile p = (Profile)w.profiles[0];
        w.Close();
        return p;
    }

    // The password screen: type a name, choose a type (and in the advanced view a cycle and Force Aa#), generate
    public static string Generate(string name, int type = 1, int cycle = -1, bool force = false)
    {
        // Types 1 to 9 map to combo indexes 0 to 8. Cycle -1 leaves the combo as it is. The
        // password is read back from the second text box.
        TextBox[] boxes = All<TextBox>().ToArray();
        ComboBox[] combos = All<ComboBox>().ToArray();
        boxes[0].Text = name;
        combos[0].SelectedIndex = type - 1;
        if (cycle >= 0) combos[1].SelectedIndex = cycle;
        All<CheckBox>().Single().Checked = force;
        Click(Text("ID_generate"));
        return boxes[1].Text;
    }

    // The screen object whose handler a button of the panel calls
    public static object Screen(string button)
    {
        // Reads the button's Click handler list, whose Target is the screen object that owns the
        // handler.
        object key = typeof(Control).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Button(button));
        return events[key].Target;
    }
}
