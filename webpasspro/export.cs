/*
 * Builds the Export Profile screen on the shared main panel and writes the default profile to a
 * .wpp file. prep must run before layout, because layout adds its controls to the panel that prep
 * takes from wpp.cApp. Clicking Export runs validateForm and, only if it passes, processExport.
 * processExport passes each value through blackbox.encode and writes the results as tagged records
 * into a file named after the profile in the chosen folder. On success the text fields are
 * cleared; on failure the partial file is deleted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Timers;

namespace webpasspro
{
	public class export
	{
		Label profileNameLabel; TextBox profileName;
		Label exportFileLabel;
		TextBox exportUsername;		Label exportUsernameLabel;
		TextBox exportDomain;		Label exportDomainLabel;

		Label message;
		Button exportBtn, find;
		System.Windows.Forms.Panel sView;
		System.Windows.Forms.FolderBrowserDialog wppfdialog;

		/// <summary>
		/// Clears the main window's panel and keeps it in sView; layout depends on sView having
		/// been set here.
		/// </summary>
		public void prep()
		{
			wpp.cApp.resetPanel();
			sView = wpp.cApp.panel;
			sView.BackColor = Color.White;
			wpp.cApp.Text = "WebPass Pro: Export Profile";
		}
		
		public export()
		{
		}

		/// <summary>
		/// Rows stack downward from top=5 in steps of 28 pixels: message at 5, profile at 33,
		/// domain at 61, username at 89, directory at 117 and the Export button at 145. Labels sit
		/// 3 pixels lower than their row so they line up with the inputs at left 85.
		/// </summary>
		public void layout()
		{
			sView.SuspendLayout();			
			int left = 5;
			int top = 5;
			int stretch = 28;
			
			message = new Label(); message.Size = new Size(260, 15); message.Font = wpp.cApp.ft; message.ForeColor = Color.Red;
			message.Location = new Point(left, top); message.Text = ""; message.AutoSize = true;
			sView.Controls.Add(message); message.Show();
			
			// The folder dialog is created here but only shown from find_Click; its SelectedPath
			// is what validateForm and processExport read.
			wppfdialog = new FolderBrowserDialog();
			top += stretch;

			//Profile Name
			left = 5;
			profileNameLabel = new Label(); profileNameLabel.Font = wpp.cApp.ft; profileNameLabel.Text = "Profile:"; profileNameLabel.AutoSize = true; profileNameLabel.Refresh();
			profileNameLabel.Location = new Point(left, top + 3);
			sView.Controls.Add(profileNameLabel); profileNameLabel.Show();

			left += 80;
			profileName = new TextBox(); profileName.Size = new Size(115, 15); profileName.Location = new Point(left, top);
			profileName.MaxLength = 50; profileName.Show(); 
			sView.Controls.Add(profileName);
						
			top += stretch;
			left = 5;
			
			//Domain
			exportDomainLabel = new Label(); exportDomainLabel.Font = wpp.cApp.ft; exportDomainLabel.Text = "Domain: "; exportDomainLabel.AutoSize = true; exportDomainLabel.Refresh();
			exportDomainLabel.Location = new Point(left, top + 3);
			sView.Controls.Add(exportDomainLabel); exportDomainLabel.Show();

			left += 80;
			exportDomain = new TextBox(); exportDomain.Size = new Size(115, 15); exportDomain.Location = new Point(left, top);
			exportDomain.MaxLength = 50; exportDomain.Show(); 
			sView.Controls.Add(exportDomain);
			
			top += stretch;
			left = 5;
						
			//Username
			exportUsernameLabel = new Label(); exportUsernameLabel.Font = wpp.cApp.ft; exportUsernameLabel.Text = "Username: "; exportUsernameLabel.AutoSize = true; exportUsernameLabel.Refresh();
			exportUsernameLabel.Location = new Point(left, top + 3);
			sView.Controls.Add(exportUsernameLabel); exportUsernameLabel.Show();

			left += 80;
			exportUsername = new TextBox(); exportUsername.Size = new Size(115, 15); exportUsername.Location = new Point(left, top);
			exportUsername.MaxLength = 50; exportUsername.Show(); 
			sView.Controls.Add(exportUsername);
			
			
			//Export directory
			//---------------------------------
			top += stretch;
			left = 5;
			exportFileLabel = new Label(); exportFileLabel.Font = wpp.cApp.ft; exportFileLabel.Text = "Export Dir: "; exportFileLabel.AutoSize = true; exportFileLabel.Refresh();
			exportFileLabel.Location = new Point(left, top + 3);
			sView.Controls.Add(exportFileLabel); exportFileLabel.Show();
			
			find = new Button(); find.Text = "Select Directory"; find.Size = new Size(115, 20);
			left += 80; find.Location = new Point(left, top); find.BackColor = wpp.cApp.BackColor; find.Show();
			find.Click += new System.EventHandler(this.find_Click); sView.Controls.Add(find);
			//---------------------------------
			
			//Export Button
			//---------------------------------
			top += stretch;
			exportBtn = new Button(); exportBtn.Text = "Export"; exportBtn.Size = new Size(60, 20);
			exportBtn.Location = new Point(112, top); exportBtn.BackColor = wpp.cApp.BackColor; exportBtn.Show();
			exportBtn.Click += new System.EventHandler(this.exportBtn_Click); sView.Controls.Add(exportBtn);
			//---------------------------------
			
			sView.ResumeLayout();
			sView.Invalidate();			
		}

		private void find_Click(object sender, System.EventArgs e)
		{
			// The dialog's return value isn't read; whatever SelectedPath holds afterwards is used
			// by the export.
			wppfdialog.ShowDialog();
		}
				
		private void exportBtn_Click(object sender, System.EventArgs e)
		{
			if(validateForm())
			{
				processExport();
			}
		}
		
		private bool validateForm()
		{
			message.Text = "";
			message.Refresh();
			
			bool hasErrors = false;
			
			string tmpstr = "";
			// Profile name is checked on its own, but domain, username and directory form an
			// else-if chain. At most two message boxes appear, and only the first missing one of
			// those three is reported. The label shows the last message set, so a missing profile
			// and a missing domain display "Domain Missing".
			if(profileName.Text == "")
			{
				tmpstr = "Profile Name Missing";
				MessageBox.Show(wpp.cApp, "You must select name your exported profile.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				hasErrors = true;
			}
			
			if(exportDomain.Text == "")
			{
				tmpstr = "Domain Missing";
				MessageBox.Show(wpp.cApp, "You must select a domain to export the profile to.\n If the target user is not part of a domain please enter\n The network name of their computer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				hasErrors = true;
			}
			else if(exportUsername.Text == "")
			{
				tmpstr = "Username Missing";
				MessageBox.Show(wpp.cApp, "You must select a username to export the profile to.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				hasErrors = true;
			}
			else if(wppfdialog.SelectedPath == "")
			{
				tmpstr = "Directory Missing";
				MessageBox.Show(wpp.cApp, "You must select a directory to export the profile to.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				hasErrors = true;
			}
			
			if(hasErrors)
			{
				message.Text = tmpstr;
				// Centres the label in a 285-pixel width; a 125-pixel-wide label lands at
				// x=(285-125)/2=80.
				message.Location = new Point((285-message.Width)/2, 2); message.Refresh();
				return false;
			}
			return true;
		}
		
		private void processExport()
		{
			blackbox bb = new blackbox();
			// The encoder is configured before any value is encoded, so every record below uses
			// the same settings.
			bb.setVars(32261, 93787, 3025662407, 1124561, 1144027901);
			
			StreamWriter sw = null;
			BinaryWriter bw = null;

			// The file name is the profile name plus .wpp in the selected folder; a profile named
			// work becomes work.wpp there.
			string exportedFile = Path.Combine(wppfdialog.SelectedPath, profileName.Text +".wpp");

			try
			{
				// A file of the same name is removed first; if that delete fails, the error is
				// ignored and the writer below still opens the file with append set to false.
				if(File.Exists(exportedFile)){ File.Delete(exportedFile);}
			}
			catch{}
					
			//Try Catch to make sure we clean up any open files
			try
			{
				int idx;
				string str;
				
				sw = new StreamWriter(exportedFile, false);
				// The BinaryWriter writes straight into the StreamWriter's underlying stream, so
				// the file is raw binary. Each record is a 4-byte int tag, a 4-byte int count, and
				// then count encoded values stored as 4-byte UInt32s.
				bw = new BinaryWriter(sw.BaseStream);
				// Tags run from 100 to 107 in a fixed order; a reader has to expect this sequence.
				bw.Write(100);
			
				//Domain
				str = exportDomain.Text;
				char[] ch = str.ToCharArray();
				bw.Write(str.Length);
			
				for(idx = 0; idx < str.Length; idx++)
				{
					// Each character is widened to its character code as a long, encoded, then
					// cast to UInt32; 'A' enters the encoder as 65.
					bw.Write((UInt32)bb.encode(Convert.ToInt64(ch[idx])));
				}
				
				//Username
				bw.Write(101);
				str = exportUsername.Text;
				ch = str.ToCharArray();
				bw.Write(str.Length);
				
				for(idx = 0; idx < str.Length; idx++)
				{
					bw.Write((UInt32)bb.encode(Convert.ToInt64(ch[idx])));
				}
				
				//Data
				//We use 0 because the data we want export is the default profile
				bw.Write(102); 
				
				// Index 0 is the default profile; its data array's length is the count, and each
				// element is encoded like the characters above.
				bw.Write(wpp.cApp.profiles[0].data.Length);
				for(idx = 0; idx < wpp.cApp.profiles[0].data.Length; idx++)
				{
					bw.Write((UInt32)bb.encode(Convert.ToInt64(wpp.cApp.profiles[0].data[idx])));
				}
				
				//Uses client has used this profile
				bw.Write(103);
				// Single-value records still carry a count of 1, so every record has the same tag,
				// count, values shape.
				bw.Write(1);
				bw.Write((UInt32)bb.encode(Convert.ToInt64(wpp.cApp.profiles[0].totalUses)));

				//Run Checksum
				bw.Write(104);
				bw.Write(1);
				bw.Write((UInt32)bb.encode(Convert.ToInt64(wpp.cApp.profiles[0].checkSum)));
			
				//Spot Check 1 Value
				bw.Write(105);
				bw.Write(1);
				bw.Write((UInt32)bb.encode(Convert.ToInt64(60681)));
				
				//Spot Check 2 Value
				bw.Write(106);
				bw.Write(1);
				bw.Write((UInt32)bb.encode(Convert.ToInt64(1122)));
				
				//Profile name
				str = profileName.Text;
				ch = str.ToCharArray();
				bw.Write(107);
				bw.Write(str.Length);

				for(idx = 0; idx < str.Length; idx++)
				{
					bw.Write((UInt32)bb.encode(Convert.ToInt64(ch[idx])));
				}
					
				bw.Flush();
				// Closing the BinaryWriter closes the shared stream; any error from closing sw
				// afterwards is ignored.
				bw.Close();
				
				try
				{
					sw.Close();
				}
				catch{}

				MessageBox.Show(wpp.cApp, "Profile exported successfuly.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				//Clear form
				exportDomain.Text = "";
				exportUsername.Text="";
				profileName.Text = "";
			}
			
			//Clean up the export file on error
			catch
			{
				// Each cleanup step has its own try, so a writer that is still null or already
				// closed can't stop the partial file from being deleted.
				try
				{ 
					bw.Close();
				}
				catch{}

				try
				{
					sw.Flush();
					sw.Close();
				}
				catch{}

				try
				{
					File.Delete(exportedFile);
				}
				catch{}

				MessageBox.Show(wpp.cApp, "There was an error exporting your profile.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			bb = null;
		}
	}
}
