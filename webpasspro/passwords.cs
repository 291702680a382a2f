/*
 * Builds the password-creation screen and the types behind it: genPassword draws its controls on
 * the application panel, reads a name, a type and optional cycle and force settings, and passes
 * them to passwordGenerator, which hands them with the current profile to the core generator.
 * Callers must run prep before layout, since prep fetches the panel that layout fills. Per-profile
 * state lives in profile.cycleLookups, where each name-and-type key maps to an advancedSettings
 * record that is written on generation and read back when the type menu changes. blackbox holds
 * small modular-exponentiation keys with an extended Euclid helper, FilterTextBox undoes edits
 * that break its character sets, and menuItem and MenuItemEx pair display text with an integer
 * index.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Management;
using System.Runtime.Serialization;

namespace webpasspro
{
	// Used to store the data from disk.
	public class profile
	{
		public char[]	data;
		public int		totalUses;
		public int		checkSum;
		public string	hdId;
		public string	cpuId;
		public string	macId;
		public int		sanityCheck;
		public int 		datVersion;
		public int 		fileCheck;
		public string 	username;
		public string 	exportDomain;
		public string 	exportUsername;
		public string	profileName;
		/// <summary>
		/// Keyed by the entered name followed by the type number, so "bank" with type 3 gives
		/// "bank3"; values are advancedSettings. Starts with room for 100 entries.
		/// </summary>
		public Hashtable cycleLookups;
		
		/// <summary>
		/// fileCheck keeps its default 0, and exportDomain and exportUsername stay null, because
		/// they are not assigned here.
		/// </summary>
		public profile()
		{
			data		= null;
			totalUses	= 0;
			checkSum	= 0;
			hdId		= "";
			cpuId		= "";
			macId		= "";
			sanityCheck	= 0;
			datVersion	= 0;
			username	= "";
			profileName	= "";
			cycleLookups = new Hashtable(100);
		}
	}
	
	// Contains name [Display] must be ToString() friendly, because
	// it is what is shown on the list box, and index to store on 
	// disk
	public class menuItem
	{
		/// <summary>
		/// A type number for the type menu or a cycle value for the cycle menu; the list shows only
		/// name.
		/// </summary>
		public int index;
		public string name;
		
		public menuItem(string Name, int Index)
		{
			index	= Index;
			name	= Name;
		}
		public override string ToString()
		{
		   return name;
		}
	}
	
	// This is a settings class that can be saved and loaded quickly,
	// to/from disk.
	[Serializable]
	public class advancedSettings : ISerializable
	{
		public int index; 				// Cycle to use
		public bool forceChecked;		// Force aA# 
		
		public advancedSettings(int Cycle, bool ForceChecked)
		{
			index			= Cycle;
			forceChecked	= ForceChecked;
		}
		/// <summary>
		/// Must read the same names, "Cycle" and "ForceChecked", that GetObjectData writes.
		/// </summary>
		public advancedSettings(SerializationInfo info, StreamingContext ctxt)
		{
			index			= (int)info.GetValue("Cycle", typeof(int));
			forceChecked	= (bool)info.GetValue("ForceChecked", typeof(bool));
		}
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("Cycle", index);
			info.AddValue("ForceChecked", forceChecked);
		}
	}

	public class genPassword
	{
		// Main UI controls
		ComboBox 	menu;
		ComboBox 	pwordCycle;
		Label 		pwordCycleLabel;
		Label 		nameLabel;
		Label 		menuLabel;
		Label 		message;
		Label		fcCheckBoxLabel;
		CheckBox 	fcCheckBox;
		TextBox		output;
		TextBox		name;
		Button 		generate;
		Button 		clear;
		
		/// <summary>
		/// Captured from the cycle list and force box on each Generate click; generatePassword
		/// reads it, so it is null until the first click.
		/// </summary>
		advancedSettings cycle;
		/// <summary>
		/// Force-box state saved just before menu_SelectedValueChanged applies stored settings;
		/// name_Enter puts it back.
		/// </summary>
		bool prevFcCheckBox;
		Panel sView;
		passwordGenerator pg;
		public bool drawn;
		Hashtable hash;
		/// <summary>
		/// Type number from menuItem.index on the type menu; starts at 1, the first entry.
		/// </summary>
		private int type = 1;
		
		// Prepair for the display
		public void prep()
		{
			// panel is read only after resetPanel, so sView refers to the panel the reset leaves.
			pg = new passwordGenerator();
			wpp.cApp.resetPanel();
			sView 				 = wpp.cApp.panel;
			sView.BackColor 	 = Color.White;
			wpp.cApp.Text 		 = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_createPasswd"].ToString();
		}
		
		public genPassword()
		{
		}
		public void layout()
		{
			// Suppress all layout until we are done
			sView.SuspendLayout();

			drawn = true;

			int AlignLeft	= 	5;
			int AlignTop		= 	5;
			// Each row sits 28 pixels below the last: message at 5, name and type at 33, cycle at
			// 61, Generate at 89, output and Clear at 117.
			int incTop		= 	28;
		
			message = new Label();
			message.Size  		= new System.Drawing.Size(260, 15);
			message.Font 		= wpp.cApp.ft;
			message.ForeColor	= Color.Red;
			message.Location 	= new Point(AlignLeft, AlignTop);
			message.Text		= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_totalUses"].ToString() + wpp.cApp.formatTotalUses();
			sView.Controls.Add(message);
			message.Show();
			
			AlignTop += incTop;
			
			AlignLeft = 5;
			
			nameLabel = new Label();
			nameLabel.Font 		= wpp.cApp.ft;
			nameLabel.Text			= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_info"].ToString();
			nameLabel.AutoSize 	= true;
			nameLabel.Refresh();
			nameLabel.Location	= new Point(AlignLeft, AlignTop + 3);
			sView.Controls.Add(nameLabel);
			nameLabel.Show();
						
			name = new TextBox();
			name.Size 				= new System.Drawing.Size(90, 15);
			name.Location			= new Point(AlignLeft + 35, AlignTop);
			// Caps names at 50 characters; generatePassword also needs at least 3.
			name.MaxLength			= 50;
			// Entering the name box resets cycle and force, see name_Enter.
			name.Enter				+= new System.EventHandler(this.name_Enter);
			name.Show();
			sView.Controls.Add(name);
			
			menuLabel = new Label();
			menuLabel.Font 		= wpp.cApp.ft;
			menuLabel.Text		= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_type"].ToString();
			menuLabel.Size 		= new System.Drawing.Size(40, 15);
			menuLabel.Location	= new Point(AlignLeft + 135, AlignTop + 3);
			sView.Controls.Add(menuLabel);
			menuLabel.Show();
			
			menu = new ComboBox();
			menu.Size = new System.Drawing.Size(80, 20);
			menu.Location = new Point(AlignLeft + 180, AlignTop);
			menu.Items.Add(new menuItem("Email (6)", 1));
			menu.Items.Add(new menuItem("Server (6)", 2));
			menu.Items.Add(new menuItem("Laptop (6)", 3));
			menu.Items.Add(new menuItem("Desktop (7)", 4));
			menu.Items.Add(new menuItem("Database (7)", 5));
			menu.Items.Add(new menuItem("Router (8)", 6));
			menu.Items.Add(new menuItem("Software (8)", 7));
			menu.Items.Add(new menuItem("Domain (9)", 8));
			menu.Items.Add(new menuItem("SSH (9)", 9));
			// The first entry is selected before the handler below is attached, so that selection
			// runs no lookup, which would touch pwordCycle and fcCheckBox before they exist.
			menu.SelectedIndex = 0;
			menu.SelectedValueChanged += new System.EventHandler(this.menu_SelectedValueChanged);
			sView.Controls.Add(menu);
			menu.Show();

			AlignTop += incTop;

			pwordCycleLabel 		= new Label();
			pwordCycleLabel.Font 	= wpp.cApp.ft;
			pwordCycleLabel.Text	= "Cycle:";
			pwordCycleLabel.Size 		= new System.Drawing.Size(42, 15);
			pwordCycleLabel.Location 	= new Point(AlignLeft, AlignTop + 3);
			sView.Controls.Add(pwordCycleLabel);

			pwordCycle = new ComboBox();
			pwordCycle.Size = new System.Drawing.Size(80, 20);
			pwordCycle.Location	= new Point(AlignLeft + 45, AlignTop);
			// "00" carries 0 and "NN" for 1 to 20 carries NN plus 20, so "05" carries 25;
			// menu_SelectedValueChanged relies on this to turn a stored value back into a
			// position.
			pwordCycle.Items.Add(new menuItem("00", 0));
			pwordCycle.Items.Add(new menuItem("01", 21));
			pwordCycle.Items.Add(new menuItem("02", 22));
			pwordCycle.Items.Add(new menuItem("03", 23));
			pwordCycle.Items.Add(new menuItem("04", 24));
			pwordCycle.Items.Add(new menuItem("05", 25));
			pwordCycle.Items.Add(new menuItem("06", 26));
			pwordCycle.Items.Add(new menuItem("07", 27));
			pwordCycle.Items.Add(new menuItem("08", 28));
			pwordCycle.Items.Add(new menuItem("09", 29));
			pwordCycle.Items.Add(new menuItem("10", 30));
			pwordCycle.Items.Add(new menuItem("11", 31));
			pwordCycle.Items.Add(new menuItem("12", 32));
			pwordCycle.Items.Add(new menuItem("13", 33));
			pwordCycle.Items.Add(new menuItem("14", 34));
			pwordCycle.Items.Add(new menuItem("15", 35));
			pwordCycle.Items.Add(new menuItem("16", 36));
			pwordCycle.Items.Add(new menuItem("17", 37));
			pwordCycle.Items.Add(new menuItem("18", 38));
			pwordCycle.Items.Add(new menuItem("19", 39));
			pwordCycle.Items.Add(new menuItem("20", 40));
			pwordCycle.SelectedIndex = 0;
			sView.Controls.Add(pwordCycle);
			
			// Also for the advanced layout is this, but we need pwordCycles
			// text box shown.
			fcCheckBoxLabel 		= new Label();
			fcCheckBoxLabel.Font 	= wpp.cApp.ft;
			fcCheckBoxLabel.Text 	= "Force Aa#:";
			fcCheckBoxLabel.Size 		= new System.Drawing.Size(70, 15);
			fcCheckBoxLabel.Location 	= new Point(AlignLeft + 135, AlignTop + 3);
			sView.Controls.Add(fcCheckBoxLabel);
			fcCheckBox = new CheckBox();
			fcCheckBox.Size 			= new System.Drawing.Size(20, 15);
			fcCheckBox.Location 		= new Point(AlignLeft + 212, AlignTop + 3);
			sView.Controls.Add(fcCheckBox);
			// Called only now, after all four advanced controls exist, because it shows or hides
			// each of them.
			handleAdvancedDisplay();
			
			AlignTop += incTop;

			generate = new Button();
			generate.Text 	= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_generate"].ToString();
			generate.Size 	= new System.Drawing.Size(60, 20);
			generate.Location = new Point(112, AlignTop);
			generate.BackColor = wpp.cApp.BackColor;
			generate.Click += new System.EventHandler(this.generate_Click);
			generate.Show();
			sView.Controls.Add(generate);
			
			AlignTop += incTop;

			output = new TextBox();
			output.Size 	= new System.Drawing.Size(70, 20);
			output.Location = new Point(107, AlignTop);
			sView.Controls.Add(output);
			output.Show();
			
			clear = new Button();
			clear.Size 		= new System.Drawing.Size(60, 20);
			clear.Text 	= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_clear"].ToString();
			clear.Location 	= new Point(185, AlignTop);
			clear.BackColor 		= wpp.cApp.BackColor;
			clear.Click += new System.EventHandler(this.clear_Click);
			sView.Controls.Add(clear);
			clear.Show();
			
			// Re-enable drawing to the form.
			sView.ResumeLayout();
			sView.Invalidate();
		}
		// Show the advanced sub-menu items if they user wants
		public void handleAdvancedDisplay()
		{
			// Driven by the application's advLayout flag; calling it again toggles the cycle and
			// force controls without rebuilding the panel.
			if(wpp.cApp.advLayout == true)
			{
				pwordCycleLabel.Show();
				pwordCycle.Show();
				fcCheckBoxLabel.Show();
				fcCheckBox.Show();
			}else{
				pwordCycleLabel.Hide();
				pwordCycle.Hide();
				fcCheckBoxLabel.Hide();
				fcCheckBox.Hide();
			}
		}
		public void focusOnName()
		{
			name.Focus();
		}
		// Generate the password based on the information from all fields
		public bool generatePassword()
		{
			// Names under three characters get an error message and leave the output unchanged.
			if(name.Text.Length < 3)
			{
				message.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_genError1"].ToString();
				return false;
			}
			// Extra length over the three-character minimum, so "mail" gives 1.
			pg.lenOffset = name.Text.Length - 3;
			message.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_totalUses"].ToString() + wpp.cApp.formatTotalUses();
			if(fcCheckBox.Checked == true)
			{
				pg.force = true;
			}else{
				pg.force = false;
			}
			hash = wpp.cApp.profiles[wpp.cApp.profileIndex].cycleLookups;
			// An existing entry is always overwritten, even with cycle 0; a new entry is added
			// only for a nonzero cycle, so default settings for new names are not stored.
			if(hash[name.Text+type] != null)
			{
				hash[name.Text+type] = cycle; // Update settings
			}else if(cycle.index > 0){
				hash[name.Text+type] = cycle;
			}
			// Passes cycle.index, the 0 or 21 to 40 value, not the list position.
			output.Text 	= pg.generatePassword(name.Text, type, cycle.index);
			// The count rises only after output is produced, and the message is rebuilt to show
			// the new total.
			wpp.cApp.profiles[wpp.cApp.profileIndex].totalUses++;
			message.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_totalUses"].ToString() + wpp.cApp.formatTotalUses();
			return true;
		}
		// Generate a password
		private void generate_Click(object sender, System.EventArgs e)
		{
			// With no selection an error is shown and nothing is generated.
			menuItem item = (menuItem)menu.SelectedItem;
			if(item == null)
			{
				message.Text 	= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_genError2"].ToString();
				sView.Refresh();
				return;
			}
			message.Text	= wpp.cApp.rsrc.Tables[0].Rows[0]["ID_totalUses"].ToString() + wpp.cApp.formatTotalUses();
			// type and cycle must be set before generatePassword, which reads both fields.
			type			= item.index;
			
			// Save settings
			menuItem item2	= (menuItem)pwordCycle.SelectedItem;
			cycle 			= new advancedSettings(item2.index, fcCheckBox.Checked); 
			
			generatePassword();
			// Selecting the result and focusing the box leaves it ready to copy.
			output.SelectAll();
			output.Focus();
			sView.Refresh();
		}
		// Clear the displayed values
		private void clear_Click(object sender, System.EventArgs e)
		{
			// Only the two text boxes are cleared; cycle, force and stored settings stay.
			output.Text		= "";
			name.Text	 	= "";
		}
		
		// Update the pwordCycle and fcCheckBox fields if the 
		// cycle has been saved. 
		private void menu_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Looks up the current name with the newly chosen type; with no stored entry the cycle
			// and force controls keep their values.
			hash		= wpp.cApp.profiles[wpp.cApp.profileIndex].cycleLookups;
			menuItem item = (menuItem)menu.SelectedItem;
			if(hash[name.Text+item.index] != null)
			{
				advancedSettings set = (advancedSettings)hash[name.Text+item.index];
				
				// Stored 0 maps to position 0 and 21 to 40 map to value minus 20, so 25 becomes
				// position 5; any other value leaves the selection as it was.
				switch(set.index)
				{
					case 0: pwordCycle.SelectedIndex = 0; break;
					case 21: pwordCycle.SelectedIndex = 1; break;
					case 22: pwordCycle.SelectedIndex = 2; break;
					case 23: pwordCycle.SelectedIndex = 3; break;
					case 24: pwordCycle.SelectedIndex = 4; break;
					case 25: pwordCycle.SelectedIndex = 5; break;
					case 26: pwordCycle.SelectedIndex = 6; break;
					case 27: pwordCycle.SelectedIndex = 7; break;
					case 28: pwordCycle.SelectedIndex = 8; break;
					case 29: pwordCycle.SelectedIndex = 9; break;
					case 30: pwordCycle.SelectedIndex = 10; break;
					case 31: pwordCycle.SelectedIndex = 11; break;
					case 32: pwordCycle.SelectedIndex = 12; break;
					case 33: pwordCycle.SelectedIndex = 13; break;
					case 34: pwordCycle.SelectedIndex = 14; break;
					case 35: pwordCycle.SelectedIndex = 15; break;
					case 36: pwordCycle.SelectedIndex = 16; break;
					case 37: pwordCycle.SelectedIndex = 17; break;
					case 38: pwordCycle.SelectedIndex = 18; break;
					case 39: pwordCycle.SelectedIndex = 19; break;
					case 40: pwordCycle.SelectedIndex = 20; break;
				}
				// Keeps the user's own force choice so name_Enter can restore it after the stored
				// one is shown.
				prevFcCheckBox = fcCheckBox.Checked;
				fcCheckBox.Checked = set.forceChecked;
			}
		}
		// Handle resetting name thing
		private void name_Enter(object sender, System.EventArgs e)
		{
			// Undoes settings loaded for a previous name: force returns to its saved value and
			// cycle to "00".
			fcCheckBox.Checked = prevFcCheckBox;
			pwordCycle.SelectedIndex = 0;
		}
	}

	// The program's side of the WebPass Pro 3 password generator: it
	// generates over the selected profile.
	public class passwordGenerator
	{
		/// <summary>
		/// Set by genPassword to the name length minus 3.
		/// </summary>
		public int lenOffset;
		public bool force;

		public string generatePassword(string name, int type, int cycle)
		{
			// A new core generator is built on every call from the entry at profileIndex, cast to
			// the core profile type, and force is applied before generating.
			net.welvevel.WebPassProCore.WebPassPro3PasswordGenerator g = new net.welvevel.WebPassProCore.WebPassPro3PasswordGenerator((net.welvevel.DataStore.Profile)wpp.cApp.profiles[wpp.cApp.profileIndex]);
			g.SetForce(force);
			return g.generatePassword(name, type, cycle);
		}
	}

	// This class contains the Black Box Encoder.  I put the most 
	// stress on it because I thought that the client might want
	// something new in a months time.
	//
	// With a flick of the primary keys, you have a new encryption.
	// Because this does not use RC4 or other complex algorithms,
	// it makes it very portable.
	public class blackbox
	{
		// Default numbers
		// Two primes
		public long p1 = 29;
		public long p2 = 41;
		
		// N = p1*p2
		public long n = 1189;
	
		// Find numerator encoder/decoder
		public long e = 3;
		
		// = productDecoderEncoder % (p1-1) * (p2-1)
		public long b = 280;
		/// <summary>
		/// b is lcm(28, 40) = 280, and d inverts e modulo b: 3 times 187 is 561, which is 2 times
		/// 280 plus 1.
		/// </summary>
		public long d = 187;

		// Helpers *** Should be protected
		public long gcd;
		public long lcm;
		public long lres;
		
		/// <summary>
		/// Square-and-multiply: each pass multiplies the base in when the exponent's low bit is
		/// set, then squares the base. For 2 to the 3 mod 1189, the first pass gives result 2 and
		/// base 4, the second result 8. Parameters b and e shadow the fields of those names.
		/// </summary>
		private long modpow(long b, long e, long m) 
		{
		   ulong bb = (ulong)b;
		   ulong ee = (ulong)e;
		   ulong mm = (ulong)m;

		   ulong result = 1;
		   while (ee > 0)
		   {
			  if ((ee & 1) > 0)
				  result = (result*bb) % mm;
			  ee >>= 1;
				  bb = (bb*bb) % mm;
		   }
		   return (long)result;
		}
        
		/// <summary>
		/// Replaces both primes, the modulus and both exponents; b is left as it was.
		/// </summary>
		public void setVars(long P1, long P2, long N, long E, long D)
		{
			p1 = P1;
			p2 = P2;
			n  = N;
			e  = E;
			d  = D;
		}

		/// <summary>
		/// Divides the product by the gcd: 28 and 40 give 1120 / 4 = 280.
		/// </summary>
		long findLcm(long a, long b)
		{
			return (a*b) / findGcd(a, b);
		}
		/// <summary>
		/// Extended Euclid: besides returning the gcd it leaves lastX and lastY so that lastX times
		/// a plus lastY times b equals it. For 28 and 40 the quotients are 0, 1, 2, 3, it returns
		/// 4, and lastX is 3 and lastY is -2, since 84 minus 80 is 4.
		/// </summary>
		long findGcd(long a, long b)
		{
		    long t = 0;
		    // Resetting the shared fields makes each call start fresh.
		    quotient = 0;
		    long f = 0;
		    X = 0;
			lastX = 1;
			Y	= 1;
			lastY = 0;
		    
			while(b != 0)
			{
				// t keeps the divisor, so after the loop it holds the last nonzero remainder, the
				// gcd.
				t = b;
				quotient = a / b;
				b = a % b;
				a = t;
				
				// These are sub routines for the extended euclid alg
				// X = lastX - quotient * X.
			       	f = X;
				X = lastX - quotient * X;
				lastX = f;
				
				// Y = lastY - quotient*Y;
				f = Y;
				Y = lastY - quotient*Y;
				lastY = f;
    			    	
			}
		    return t;
		}
        
		/// <summary>
		/// With the defaults encode(2) is 8 and decode(8) gives 2 back, since d undoes e modulo n.
		/// </summary>
		public long encode(long b)
		{
			return modpow(b, e, n);
		}
		public long decode(long b)
		{
			return modpow(b, d, n);
		}
        
		// Extended euclid variables
		public long quotient;
		public long X;
		public long lastX = 1;
		public long Y = 1;
		public long lastY;
	}
	
	/// <summary>
	/// After each change it checks the whole text against an allowed set, then a forbidden set,
	/// undoing the edit and raising an event with the first offending character.
	/// </summary>
	public class FilterTextBox : TextBox
	{
		public delegate void BadCharacterPressedHandler(object sender, char e);
		public event BadCharacterPressedHandler  BadCharacterPressed;

		public delegate void NotDefinedCharacterPressedHandler(object sender, char e);
		public event NotDefinedCharacterPressedHandler NotDefinedCharacterPressed;

		int type;
		
		/// <summary>
		/// Type 0 allows letters, space and period; type 1 allows digits. Other values leave both
		/// sets empty, so nothing is filtered. The fields are set directly, so the two characters
		/// MustContain appends are not added.
		/// </summary>
		public FilterTextBox(int Type)
		{
			type = Type;
			switch(type)
			{
				case 0:
					_CanContain		= " abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ.";
					_CanNotContain	= "0123456789`~!@#$%^&*()_-+={[}]|\\\"':;?/><,";
					break;
					
				case 1:
					_CanContain		= "0123456789";
					_CanNotContain	= " abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ`~!@#$%^&*()_-+={[}]|\\\"':;?/>.<,";
					break;
			}
			this.TextChanged += new EventHandler(FilterTextBox_TextChanged);
		}

		private void FilterTextBox_TextChanged(object sender, EventArgs e)
		{
			// Caret position before the rejected edit, used to put it back one place left after
			// Undo.
			int oldStart = this.SelectionStart;
			
			if (_CanContain.Length > 0)
			{
				// Every character is checked, not just the new one. In a digits box, typing a into
				// "12" gives "12a"; Undo restores "12" and the caret moves from 3 to 2.
				foreach (char C in this.Text.ToCharArray())
				{
					if (_CanContain.IndexOf(C) == -1)
					{
						this.Undo();
						this.SelectionStart = oldStart - 1;
						if (NotDefinedCharacterPressed != null)
							NotDefinedCharacterPressed(this, C);
						return;
					}
				}
			}

			// Reached only when the allowed check passed; an empty set skips it.
			if (_CanNotContain.Length > 0)
			{
				foreach (char C in this.Text.ToCharArray())
				{
					if (_CanNotContain.IndexOf(C) != -1)
					{
						this.Undo();
						this.SelectionStart = oldStart - 1;
						if (BadCharacterPressed != null)
							BadCharacterPressed(this, C);
						return;
					}
				}
			}

			// Accepted text becomes the undo baseline, so the next rejected edit reverts to
			// exactly this text.
			this.ClearUndo();
		}

		string _CanContain = "";
		[Description("Each Cahracter or text must be one of this string characters")]
		[Category("Appearance"), DefaultValue("")]
		public string MustContain
		{
			get { return _CanContain; }
			// Two control characters are appended to every value set here, so they are always
			// allowed and are returned when MustContain is read.
			set 
			{ 
				_CanContain = value; 
				// Add in special characters
				_CanContain	+= Convert.ToChar(8);
				_CanContain += Convert.ToChar(22);
			}
		}

		string _CanNotContain = "";
		[Description("none of the text characters must equal to any of this string characters")]
		[Category("Appearance"), DefaultValue("")]
		public string MustNotContain
		{
			get { return _CanNotContain; }
			set { _CanNotContain = value; }
		}
	}
	
	// This contains a Menu.
	public class MenuItemEx : MenuItem
	{
		public string name;
		public int	index;
		
		/// <summary>
		/// Name becomes the base menu text and is also kept with Index for the owner; ToString
		/// returns the name.
		/// </summary>
		public MenuItemEx(string Name, int Index) : base(Name)
		{
			name = Name;
			index = Index;
		}
		
		public override string ToString()
		{
		   return name;
		}
	}
}
