/*
 * Runs a one-panel window that loads the user's password profiles, shows either the setup wizard
 * or the password screen, and saves the profiles on close. The constructor reads the resource XML,
 * builds the panel, calls preInitSteps to load profiles and build the menu, then calls home. The
 * main profile comes from Profile.dat through WppDataStore with the bb key. Extra profiles are
 * .wpp files in a profiles subfolder, decoded field by field with bb. Each profile's cycleLookups
 * is read from, and written to, a ".settings" file beside its source file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using net.welvevel.DataStore;
using net.welvevel.Encryption;

namespace webpasspro
{
	// The main window: every screen draws in its panel, and it keeps the
	// profiles between runs.
	public class wpp : Form
	{
		/// <summary>
		/// Set to the running window in the constructor.
		/// </summary>
		public static wpp cApp;

		public Panel panel;
		public DataSet rsrc;
		public ResourceManager rm;
		public Font ft = new Font("Arial", 8);
		public string version = "3.0";
		public int initState;
		/// <summary>
		/// Set to 1 until Profile.dat reads successfully, then 0; while non-zero, home shows the
		/// wizard, the Export, Import and Profiles menus are disabled, and closing saves nothing.
		/// </summary>
		public int firstRun;
		public bool advLayout;
		/// <summary>
		/// Parallel to profileFiles: profiles[i] was loaded from profileFiles[i], and index 0 is
		/// always the Profile.dat profile.
		/// </summary>
		public profile[] profiles;
		public int profileIndex;

		// The file each profile comes from; its settings are saved beside it.
		string[] profileFiles;
		/// <summary>
		/// A per-user folder under local application data, set by preInitSteps.
		/// </summary>
		string folder;

		// The program's own black box key, the one export uses.
		RsaSimple bb = new RsaSimple(32261, 93787, 3025662407, 1124561, 1144027901);

		initApp init = new initApp();
		genPassword gen = new genPassword();

		[STAThread]
		public static void Main()
		{
			Application.Run(new wpp());
		}

		public wpp()
		{
			cApp = this;
			rsrc = new DataSet();
			rsrc.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "webpasspro.xml"));
			rm = new ResourceManager("webpasspro.wpp", typeof(wpp).Assembly);

			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Font = ft;
			ClientSize = new Size(285, 140);
			panel = new Panel();
			panel.Dock = DockStyle.Fill;
			panel.AutoScroll = true;
			Controls.Add(panel);

			// preInitSteps must run before home, because home branches on firstRun and the menu
			// needs profiles.
			preInitSteps();
			home();
		}

		// Empty the panel for the next screen
		public void resetPanel()
		{
			// Cleared so advanced_Click does not redraw the advanced part of a screen that is no
			// longer shown.
			gen.drawn = false;
			panel.Controls.Clear();
			panel.BackgroundImage = null;
			panel.AutoScrollPosition = new Point(0, 0);
		}

		public string formatTotalUses()
		{
			return profiles[profileIndex].totalUses.ToString();
		}

		// The setup wizard until there is a profile, then the password screen
		public void home()
		{
			if(firstRun != 0)
			{
				init.prep();
				init.layout(initState);
				init.setFocus();
			}else{
				gen.prep();
				gen.layout();
				gen.focusOnName();
			}
		}

		public void setMenuItems()
		{
			bool ready = (firstRun == 0);

			MenuItem advanced = new MenuItem("Advanced", new EventHandler(advanced_Click));
			MenuItem exportItem = new MenuItem("Export", new EventHandler(export_Click));
			MenuItem importItem = new MenuItem("Import", new EventHandler(import_Click));
			advanced.Checked = advLayout;
			advanced.Enabled = exportItem.Enabled = importItem.Enabled = ready;
			MenuItem file = new MenuItem("File", new MenuItem[] {
				new MenuItem("Password", new EventHandler(password_Click)),
				advanced, exportItem, importItem,
				new MenuItem("-"),
				new MenuItem("Exit", new EventHandler(exit_Click)) });

			MenuItem profilesMenu = new MenuItem("Profiles");
			profilesMenu.Enabled = ready;
			for(int i = 0; i < profiles.Length; i++)
			{
				// A profile with an empty name is listed as "Default"; the item carries i so
				// profile_Click can recover the index.
				MenuItemEx item = new MenuItemEx(profiles[i].profileName == "" ? "Default" : profiles[i].profileName, i);
				item.Checked = (i == profileIndex);
				item.Click += new EventHandler(profile_Click);
				profilesMenu.MenuItems.Add(item);
			}

			MenuItem helpMenu = new MenuItem("Help", new MenuItem[] {
				new MenuItem("Help", new EventHandler(help_Click)),
				new MenuItem("FAQ", new EventHandler(faq_Click)),
				new MenuItem("About", new EventHandler(about_Click)) });

			// The whole menu is replaced on each call, so check marks and enabled states always
			// follow the current fields.
			Menu = new MainMenu(new MenuItem[] { file, profilesMenu, helpMenu });
		}

		// Read the profile of this user from its dat file, and the profiles
		// imported beside it.
		public void preInitSteps()
		{
			folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WELVEVEL"), Environment.UserName);
			// Profile.dat is read only on the first call; later calls keep profiles[0] and only
			// rescan the profiles folder.
			if(profiles == null)
			{
				string datFile = Path.Combine(folder, "Profile.dat");
				Profile p = new Profile();
				// Cleared only when ReadDataStore returns true, so a missing, unreadable or
				// throwing file leaves the wizard active.
				firstRun = 1;
				if(File.Exists(datFile))
				{
					WppDataStore store = new WppDataStore(bb, datFile, p);
					try
					{
						if(store.ConversionNeeded())
						{
							store.ConvertDatFile();
						}
						if(store.ReadDataStore())
						{
							firstRun = 0;
							loadSettings(p, datFile);
						}else{
							MessageBox.Show(this, store.GetMessage(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					if(firstRun != 0)
					{
						// A failed read may have filled p partly, so it is replaced with an empty
						// profile.
						p = new Profile();
					}
				}
				// Even without a dat file, slot 0 holds a profile and its path, so closing can
				// later write there.
				profiles = new profile[] { p };
				profileFiles = new string[] { datFile };
			}

			ArrayList loaded = new ArrayList();
			ArrayList files = new ArrayList();
			loaded.Add(profiles[0]);
			files.Add(profileFiles[0]);
			string dir = Path.Combine(folder, "profiles");
			if(Directory.Exists(dir))
			{
				string[] wpps = Directory.GetFiles(dir, "*.wpp");
				// Sorting by path keeps the menu order the same across rescans.
				Array.Sort(wpps);
				foreach(string f in wpps)
				{
					// Index 0 is Profile.dat, so only later slots count as already loaded; IndexOf
					// gives -1 for a new file. With profileFiles {Profile.dat, a.wpp}, rescanning
					// a.wpp finds 1 and reuses that in-memory profile instead of rereading it.
					int old = Array.IndexOf(profileFiles, f);
					profile p = (old > 0) ? profiles[old] : importProfile(f);
					if(p != null)
					{
						loaded.Add(p);
						files.Add(f);
					}
				}
			}
			// Captured before the arrays are replaced; if it is no longer present, IndexOf gives
			// -1 and Math.Max falls back to 0.
			profile selected = profiles[profileIndex];
			profiles = (profile[])loaded.ToArray(typeof(profile));
			profileFiles = (string[])files.ToArray(typeof(string));
			profileIndex = Math.Max(0, Array.IndexOf(profiles, selected));
			setMenuItems();
		}

		// Read a profile that export wrote for this domain and user, or null
		profile importProfile(string file)
		{
			Profile p = new Profile();
			long spot1 = 0, spot2 = 0;
			try
			{
				using(BinaryReader br = new BinaryReader(File.OpenRead(file)))
				{
					while(br.BaseStream.Position < br.BaseStream.Length)
					{
						// Each record is an Int32 field id, an Int32 count, then count UInt32
						// values, each decoded by bb into one char.
						int field = br.ReadInt32();
						char[] ch = new char[br.ReadInt32()];
						long v = 0;
						for(int i = 0; i < ch.Length; i++)
						{
							v = bb.decode(br.ReadUInt32());
							ch[i] = (char)v;
						}
						// v keeps the last decoded value, so fields 103 to 106 take the last value
						// of their record; unknown ids are read and ignored.
						switch(field)
						{
							case 100: p.exportDomain = new string(ch); break;
							case 101: p.exportUsername = new string(ch); break;
							case 102: p.data = ch; break;
							case 103: p.totalUses = (int)v; break;
							case 104: p.checkSum = (int)v; break;
							case 105: spot1 = v; break;
							case 106: spot2 = v; break;
							case 107: p.profileName = new string(ch); break;
						}
					}
				}
			}
			catch(Exception)
			{
				// A truncated file or a negative count throws here, so the file is skipped.
				return null;	// a damaged file is not loaded
			}
			// Records 105 and 106 must decode to these values, and their defaults of 0 fail; the
			// exporting domain and user must equal the current login.
			if(spot1 != 60681 || spot2 != 1122 || p.exportDomain != Environment.UserDomainName || p.exportUsername != Environment.UserName)
			{
				return null;
			}
			loadSettings(p, file);
			return p;
		}

		// Each profile's cycles (advancedSettings) are kept beside its file
		void loadSettings(profile p, string file)
		{
			// For example, Profile.dat uses Profile.dat.settings; with no such file, cycleLookups
			// stays as it was.
			if(File.Exists(file + ".settings"))
			{
				try
				{
					using(FileStream fs = File.OpenRead(file + ".settings"))
					{
						p.cycleLookups = (Hashtable)new BinaryFormatter().Deserialize(fs);
					}
				}
				catch(Exception)
				{
					// a damaged file leaves the cycles as they are
				}
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if(firstRun == 0)
			{
				// Created first, because on a first run the folder may not exist yet.
				Directory.CreateDirectory(folder);
				// Only the main profile is written back; imported .wpp files are left unchanged,
				// but every profile's settings are saved.
				new WppDataStore(bb, profileFiles[0], (Profile)profiles[0]).WriteDataStore();
				for(int i = 0; i < profiles.Length; i++)
				{
					using(FileStream fs = File.Create(profileFiles[i] + ".settings"))
					{
						new BinaryFormatter().Serialize(fs, profiles[i].cycleLookups);
					}
				}
			}
			base.OnClosing(e);
		}

		private void password_Click(object sender, EventArgs e)
		{
			home();
		}

		private void advanced_Click(object sender, EventArgs e)
		{
			advLayout = !advLayout;
			((MenuItem)sender).Checked = advLayout;
			// Redrawn only while the password screen is showing; otherwise the flag is applied the
			// next time that screen is drawn.
			if(gen.drawn)
			{
				gen.handleAdvancedDisplay();
			}
		}

		private void export_Click(object sender, EventArgs e)
		{
			export x = new export();
			x.prep();
			x.layout();
		}

		private void import_Click(object sender, EventArgs e)
		{
			import i = new import();
			i.prep();
			i.layout();
		}

		private void exit_Click(object sender, EventArgs e)
		{
			// Close raises OnClosing, so exiting this way also saves.
			Close();
		}

		private void profile_Click(object sender, EventArgs e)
		{
			profileIndex = ((MenuItemEx)sender).index;
			// Rebuilt to move the check mark, then home redraws for the new profile.
			setMenuItems();
			home();
		}

		private void help_Click(object sender, EventArgs e)
		{
			helpText h = new helpText();
			h.prep();
			h.layout();
			h.setFocus();
		}

		private void faq_Click(object sender, EventArgs e)
		{
			faq f = new faq();
			f.prep();
			f.layout();
			f.setFocus();
		}

		private void about_Click(object sender, EventArgs e)
		{
			new AboutWindow().prep();
		}
	}
}
