/*
 * Runs the whole program through the Ui helpers as a user would: each test points it at a fresh
 * home folder, starts the form, clicks buttons and menus, and reads the panel. Message boxes are
 * closed and their texts collected. The tests cover the setup wizard and its checks, passwords for
 * each name, type and cycle, the help, FAQ and about screens, the profile file across restarts and
 * on another machine, and exporting and importing. Every test closes its form, since the helpers
 * reach it through the static wpp.cApp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using net.welvevel.DataStore;
using webpasspro;
using Xunit;

// The program as its user meets it: wizard, password screen, help, FAQ, about, keeping and sharing profiles
public class ProgramTests
{
    [Fact]
    public void WizardPagesThroughRefusesBadAnswersAndMakesTheProfile()
    {
        Ui.NewHome();
        wpp w = Ui.Start();
        // A new home has no profile file, so the program starts in its first run, with Export and
        // Profiles disabled.
        Assert.Equal(1, w.firstRun);
        Assert.False(Ui.Menu("Export").Enabled);
        Assert.False(Ui.Menu("Profiles").Enabled);
        Assert.True(Ui.Shows(Ui.Text("ID_set1")));
        Ui.Click("Next");
        Assert.True(Ui.Shows(Ui.Text("ID_set5")));
        Ui.Click("Prev");
        Assert.True(Ui.Shows(Ui.Text("ID_set1")));
        Ui.Click("Next"); Ui.Click("Next"); Ui.Click("Next");

        FilterTextBox[] f = Ui.All<FilterTextBox>().ToArray();
        Label first = Ui.All<Label>().First();
        Ui.Click("Next");
        Assert.Equal(Ui.Text("ID_errorAll"), first.Text);
        for (int i = 0; i < f.Length; i++) f[i].Text = Ui.Answers[i];
        // Field 6 needs four digits, so 123 is refused; field 7 needs ten digits, so nine are
        // refused.
        f[6].Text = "123";
        Ui.Click("Next");
        Assert.Equal(Ui.Text("ID_errorSsn"), first.Text);
        f[6].Text = "1234";
        f[7].Text = "555123456";
        Ui.Click("Next");
        Assert.Equal(Ui.Text("ID_errorPhone"), first.Text);
        f[7].Text = "5551234567";
        Ui.Click("Next");

        // With valid answers, the confirmation page shows every answer, and Yes makes a profile of
        // 128 characters with a nonzero checksum.
        Assert.True(Ui.Shows(Ui.Text("ID_set23")));
        foreach (string answer in Ui.Answers) Assert.True(Ui.Shows(answer), answer);
        Ui.Click("Yes");
        Assert.True(Ui.Button("Done").Focused);
        Assert.Equal(128, w.profiles[0].data.Length);
        Assert.NotEqual(0, w.profiles[0].checkSum);
        Ui.Click("Done");
        Assert.Equal(0, w.firstRun);
        Assert.True(Ui.Menu("Export").Enabled);
        Assert.True(Ui.Shows(Ui.Text("ID_generate")));
        w.Close();
    }

    [Fact]
    public void QuestionFieldsTakeLettersOrDigitsOnly()
    {
        Ui.NewHome();
        wpp w = Ui.Start();
        Ui.Click("Next"); Ui.Click("Next"); Ui.Click("Next");
        FilterTextBox[] f = Ui.All<FilterTextBox>().ToArray();
        // Each tuple holds a field, a text it keeps and a character it must refuse: a digit in the
        // first field, @ in the second, a letter in field 6 and a space in field 7.
        foreach (var c in new[] { Tuple.Create(f[0], "ann", "1"), Tuple.Create(f[1], "st. jo", "@"), Tuple.Create(f[6], "12", "a"), Tuple.Create(f[7], "555", " ") })
        {
            c.Item1.Text = c.Item2;
            c.Item1.SelectionStart = c.Item2.Length;
            // Text set directly is kept as it is; only text inserted at the caret is filtered, so
            // the bad character is dropped while the field's own first character is appended.
            c.Item1.SelectedText = c.Item3;
            Assert.Equal(c.Item2, c.Item1.Text);
            c.Item1.SelectedText = c.Item2.Substring(0, 1);
            Assert.Equal(c.Item2 + c.Item2.Substring(0, 1), c.Item1.Text);
        }
        w.Close();
    }

    [Fact]
    public void PasswordScreenGivesEachNameAndTypeItsPassword()
    {
        wpp w = Ui.WithProfile();
        TextBox name = Ui.All<TextBox>().First();
        // A two-character name is refused with ID_genError1 and counts no use.
        name.Text = "ab";
        Ui.Click(Ui.Text("ID_generate"));
        Assert.True(Ui.Shows(Ui.Text("ID_genError1")));
        Assert.Equal(0, w.profiles[0].totalUses);

        string first = Ui.Generate("example.com");
        // The same name gives the same password again, and another name gives a different one.
        Assert.Equal(first, Ui.Generate("example.com"));
        Assert.NotEqual(first, Ui.Generate("example.org"));
        int[] lengths = { 6, 6, 6, 7, 8, 8, 8, 9, 9 };
        for (int type = 1; type <= 9; type++) Assert.Equal(lengths[type - 1], Ui.Generate("example.com", type).Length);
        // The three generates above plus the nine types make 12 uses, and the screen shows that
        // count.
        Assert.Equal(12, w.profiles[0].totalUses);
        Assert.True(Ui.Shows(Ui.Text("ID_totalUses") + "12"));

        Ui.Click(Ui.Text("ID_clear"));
        Assert.All(Ui.All<TextBox>(), t => Assert.Equal("", t.Text));
        w.Close();

        // Other answers make another profile, and the same name then gets a different password;
        // this form is closed through wpp.cApp because WithProfile's return is not kept.
        Ui.WithProfile(new[] { "dora", "aunt may", "eve", "green", "mint", "fido", "9876", "5559876543", "jones" });
        Assert.NotEqual(first, Ui.Generate("example.com"));
        wpp.cApp.Close();
    }

    [Fact]
    public void AdvancedViewGivesCyclesAndForcedPasswordsAndRemembersTheCycle()
    {
        wpp w = Ui.WithProfile();
        // The second combo box is the cycle, which stays hidden until Advanced is clicked.
        ComboBox cycle = Ui.All<ComboBox>().ElementAt(1);
        Assert.False(cycle.Visible);
        Ui.Menu("Advanced").PerformClick();
        Assert.True(cycle.Visible);
        Assert.True(Ui.All<CheckBox>().Single().Visible);

        string plain = Ui.Generate("example.com");
        Assert.NotEqual(plain, Ui.Generate("example.com", 1, 3));
        foreach (string site in new[] { "example.com", "mail", "bank.example", "abcdef" })
        {
            for (int t = 1; t <= 9; t++)
            {
                // With force on, each of the 36 passwords (four names times nine types) must hold
                // an upper case letter, a lower case letter and a digit.
                string p = Ui.Generate(site, t, 0, true);
                Assert.True(p.Any(char.IsUpper) && p.Any(char.IsLower) && p.Any(char.IsDigit), site + " " + t + ": " + p);
            }
        }

        // Cycle 5 is chosen for type 2; selecting type 1 and then type 2 again must bring cycle 5
        // back.
        Ui.Generate("example.com", 2, 5);
        ComboBox type = Ui.All<ComboBox>().First();
        type.SelectedIndex = 0;
        type.SelectedIndex = 1;
        Assert.Equal(5, cycle.SelectedIndex);
        Ui.Menu("Advanced").PerformClick();
        Assert.False(cycle.Visible);
        w.Close();
    }

    [Fact]
    public void HelpFaqAndAboutShowTheirPages()
    {
        wpp w = Ui.WithProfile();
        // Help must have 6 pages and FAQ 22, counted by clicking Next until it is gone; each page
        // needs at least five labels, none of them blank.
        foreach (var screen in new[] { Tuple.Create("Help", 6), Tuple.Create("FAQ", 22) })
        {
            Ui.Menu(screen.Item1).PerformClick();
            int pages = 1;
            while (true)
            {
                List<Label> labels = Ui.All<Label>().ToList();
                Assert.True(labels.Count >= 5);
                Assert.All(labels, l => Assert.NotEqual("", l.Text.Trim()));
                if (!Ui.Shows("Next")) break;
                Ui.Click("Next");
                pages++;
            }
            Assert.Equal(screen.Item2, pages);
            Assert.True(Ui.Button("Prev").Focused);
            for (int i = 1; i < pages; i++) Ui.Click("Prev");
            Assert.False(Ui.Shows("Prev"));
            Assert.True(Ui.Button("Next").Focused);
        }

        Ui.Menu("About").PerformClick();
        Assert.True(Ui.Shows("Version: " + w.version));
        // About sets the panel's background image, 285 pixels wide, and the password screen clears
        // it.
        Assert.Equal(285, w.panel.BackgroundImage.Width);
        Ui.Menu("Password").PerformClick();
        Assert.Null(w.panel.BackgroundImage);
        w.Close();
    }

    [Fact]
    public void TheProfileItsUsesAndCyclesSurviveARestart()
    {
        string folder = Ui.NewHome();
        wpp w = Ui.Start();
        Ui.Wizard(Ui.Answers);
        string password = Ui.Generate("example.com");
        Ui.Menu("Advanced").PerformClick();
        // Two generates are made before closing, so two uses must be read back after the restart.
        string cycled = Ui.Generate("mail.example", 2, 4);
        w.Close();
        Assert.True(File.Exists(Path.Combine(folder, "Profile.dat")));

        w = Ui.Start();
        Assert.Equal(0, w.firstRun);
        Assert.Equal(2, w.profiles[0].totalUses);
        Assert.Equal(password, Ui.Generate("example.com"));
        Ui.Menu("Advanced").PerformClick();
        ComboBox[] combos = Ui.All<ComboBox>().ToArray();
        // Typing the name and choosing type 2 restores the cycle 4 saved before the restart, and
        // the password matches the earlier one.
        Ui.All<TextBox>().First().Text = "mail.example";
        combos[0].SelectedIndex = 1;
        Assert.Equal(4, combos[1].SelectedIndex);
        Ui.Click(Ui.Text("ID_generate"));
        Assert.Equal(cycled, Ui.All<TextBox>().ElementAt(1).Text);
        w.Close();

        // The file as rewritten by StoreTests.To64Bit must load too and give the same password.
        File.WriteAllBytes(Path.Combine(folder, "Profile.dat"), StoreTests.To64Bit(File.ReadAllBytes(Path.Combine(folder, "Profile.dat"))));
        w = Ui.Start();
        Assert.Equal(0, w.firstRun);
        Assert.Equal(password, Ui.Generate("example.com"));
        w.Close();
    }

    [Fact]
    public void ADatOfAnotherMachineIsRefusedAndTheWizardRuns()
    {
        string folder = Ui.NewHome();
        Directory.CreateDirectory(folder);
        Profile p = new Profile();
        p.SetData(new string('a', 128).ToCharArray());
        byte[] dat = new WppDataStore(Ui.Key(), p).GetDataStore();
        // A 128-character profile is stored under the program's key, then rewritten with another
        // MAC address.
        File.WriteAllBytes(Path.Combine(folder, "Profile.dat"), StoreTests.Rewrite(dat, 5, StoreTests.Chars("00:11:22:33:44:55")));

        var boxes = new List<string>();
        wpp w = Ui.Start(boxes);
        // One box reports the mismatch, the file is not used, and the wizard starts.
        Assert.Equal(new[] { "MAC Address does not match." }, boxes);
        Assert.Equal(1, w.firstRun);
        Assert.True(Ui.Shows(Ui.Text("ID_set1")));
        w.Close();
    }

    [Fact]
    public void ExportedProfileImportsForItsUserOnly()
    {
        string folder = Ui.NewHome();
        wpp w = Ui.Start();
        Ui.Wizard(Ui.Answers);
        string password = Ui.Generate("example.com");
        string exports = Path.Combine(Path.GetDirectoryName(folder), "Exports");
        Directory.CreateDirectory(exports);

        Ui.Menu("Export").PerformClick();
        var boxes = new List<string>();
        // Export with empty fields shows a box about the name and marks the domain as missing on
        // the panel.
        Ui.Click("Export", boxes);
        Assert.Contains("You must select name your exported profile.", boxes);
        Assert.True(Ui.Shows("Domain Missing"));
        Export("Work", Environment.UserDomainName, Environment.UserName, exports);
        Assert.True(File.Exists(Path.Combine(exports, "Work.wpp")));
        Export("Other", Environment.UserDomainName, "someoneelse", exports);

        foreach (string name in new[] { "Work", "Other" })
        {
            Ui.Menu("Import").PerformClick();
            Ui.All<TextBox>().Single().Text = Path.Combine(exports, name + ".wpp");
            boxes.Clear();
            Ui.Click("Import", boxes);
            Assert.Equal(new[] { "Profile imported successfuly." }, boxes);
            Assert.True(File.Exists(Path.Combine(folder, "profiles", name + ".wpp")));
        }
        // Importing Work again asks to overwrite, and a missing file gives the error box.
        foreach (var c in new[] { Tuple.Create("Work.wpp", "Overwrite the existing profile?"), Tuple.Create("Missing.wpp", "There was an error importing your profile.") })
        {
            Ui.Menu("Import").PerformClick();
            Ui.All<TextBox>().Single().Text = Path.Combine(exports, c.Item1);
            boxes.Clear();
            Ui.Click("Import", boxes);
            Assert.Equal(new[] { c.Item2 }, boxes);
        }
        // Both files import and are copied, but only Work loads: there are two profiles, and no
        // Other in the profiles menu.
        Assert.Equal(2, w.profiles.Length);
        Assert.DoesNotContain(w.Menu.MenuItems[1].MenuItems.Cast<MenuItem>(), m => m.Text == "Other");
        Assert.Equal(1, w.profiles[0].totalUses);

        Ui.Menu("Work").PerformClick();
        Assert.Equal(1, w.profileIndex);
        // Work gives the same password as the user's own profile, and its use count reaches 2: the
        // use made before export plus this one.
        Assert.Equal(password, Ui.Generate("example.com"));
        Assert.Equal(2, w.profiles[1].totalUses);
        w.Close();

        // A damaged settings file beside Work.wpp must not stop the two profiles from loading.
        File.WriteAllText(Path.Combine(folder, "profiles", "Work.wpp.settings"), "damaged");
        w = Ui.Start();
        Assert.Equal(2, w.profiles.Length);
        w.Close();
    }

    static void Export(string profile, string domain, string user, string dir)
    {
        TextBox[] t = Ui.All<TextBox>().ToArray();
        t[0].Text = profile;
        t[1].Text = domain;
        t[2].Text = user;
        // The dialog's folder is set by reflection on the screen object behind the Export button,
        // so the export goes to dir.
        object screen = Ui.Screen("Export");
        ((FolderBrowserDialog)screen.GetType().GetField("wppfdialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen)).SelectedPath = dir;
        var boxes = new List<string>();
        Ui.Click("Export", boxes);
        Assert.Equal(new[] { "Profile exported successfuly." }, boxes);
    }
}
