/*
 * Builds the Import Profile screen on the shared main panel and copies a chosen .wpp file into a
 * per-user profiles folder under local application data. As with export, prep must run before
 * layout so that sView points at the panel. The file dialog fills the text box, and the Import
 * button copies the file, asking before it overwrites one. It then returns to the home screen and
 * runs preInitSteps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Timers;

namespace webpasspro
{
	public class import
	{
		TextBox importFile;
		Label importFileLabel;
		
		Label message;
		Button importBtn, find;
		System.Windows.Forms.Panel sView;
		System.Windows.Forms.OpenFileDialog wppfdialog;

		public void prep()
		{
			wpp.cApp.resetPanel();
			sView = wpp.cApp.panel;
			sView.BackColor = Color.White;
			wpp.cApp.Text = "WebPass Pro: Import Profile";
		}
		
		public import()
		{
		}

		public void layout()
		{
			sView.SuspendLayout();			
			int left = 5;
			int top = 5;
			// Rows step 30 pixels: message at 5, file row at 35 and the Import button at 65. The
			// WPP button sits right of the 115-pixel text box at x=5+80+125=210.
			int stretch = 30;
			
			//Message
			//-------------------------------
			message = new Label(); message.Size = new Size(260, 15); message.Font = wpp.cApp.ft; message.ForeColor = Color.Red;
			message.Location = new Point(left, top); message.Text = "";
			sView.Controls.Add(message); message.Show();
			//-------------------------------
			
			//File Dialog
			//-------------------------------
			wppfdialog = new OpenFileDialog();
			wppfdialog.AddExtension = true;
			wppfdialog.CheckFileExists = true;
			wppfdialog.DefaultExt = "wpp";
			// FileOk fires only when the user confirms a file, which CheckFileExists requires to
			// exist; the handler copies that path into the text box.
			wppfdialog.FileOk += new System.ComponentModel.CancelEventHandler(wppfdialog_FileOk);
			wppfdialog.Filter = "WebPass Pro files (*.wpp) | *.wpp";

			//Import file
			//---------------------------------
			top += stretch;
			importFileLabel = new Label(); importFileLabel.Font = wpp.cApp.ft; importFileLabel.Text = "Import File: "; importFileLabel.AutoSize = true; importFileLabel.Refresh();
			importFileLabel.Location = new Point(left, top + 3);
			sView.Controls.Add(importFileLabel); importFileLabel.Show();
			
			importFile = new TextBox(); importFile.Size = new Size(115, 15);
			left += 80; importFile.Location = new Point(left, top);
			importFile.MaxLength = 50; importFile.Show(); 
			sView.Controls.Add(importFile);
			
			find = new Button(); find.Text = "WPP"; find.Size = new Size(60, 20);
			left += 125; find.Location = new Point(left, top); find.BackColor = wpp.cApp.BackColor; find.Show();
			find.Click += new System.EventHandler(this.find_Click); sView.Controls.Add(find);
			//---------------------------------
			
			//Import Button
			//---------------------------------
			top += stretch;
			importBtn = new Button(); importBtn.Text = "Import"; importBtn.Size = new Size(60, 20);
			importBtn.Location = new Point(112, top); importBtn.BackColor = wpp.cApp.BackColor; importBtn.Click += new System.EventHandler(importBtn_Click); importBtn.Show();
			sView.Controls.Add(importBtn);
			//---------------------------------
			
			sView.ResumeLayout();
			sView.Invalidate();			
		}
		
		private void wppfdialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			importFile.Text = wppfdialog.FileName;
		}

		private void find_Click(object sender, System.EventArgs e)
		{
			wppfdialog.ShowDialog();
		}
		
		private void importBtn_Click(object sender, System.EventArgs e)
		{
			// The box can also be typed into, so the path may not come from the dialog; an empty
			// box returns without any message.
			if(importFile.Text == "")
			{
				return;
			}

			//Copy the file into the user's local profile folder
			string defaultProfileFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
			defaultProfileFolder = System.IO.Path.Combine(defaultProfileFolder, "WELVEVEL");
			defaultProfileFolder = System.IO.Path.Combine(defaultProfileFolder, Environment.UserName);
			defaultProfileFolder = System.IO.Path.Combine(defaultProfileFolder, "profiles");
					//Create the profile directory
					if(!Directory.Exists(defaultProfileFolder))
						Directory.CreateDirectory(defaultProfileFolder);
			
			String importProfileDestination = System.IO.Path.Combine(defaultProfileFolder, System.IO.Path.GetFileName(importFile.Text));
				
			try
			{
				// When the chosen file already is the destination (compared case-insensitively),
				// nothing is copied, but the success steps below still run.
				if(importFile.Text.ToLower() != importProfileDestination.ToLower())
				{
					//If no profile by that name exists then copy it
					if(!File.Exists(importProfileDestination))
					{
						File.Copy(importFile.Text, importProfileDestination, false);
					}
				
					//Otherwise if it does prompt for overwrite
					else
					{
						string str = "Overwrite the existing profile?";
						// Answering No returns before the text box is cleared or the home screen
						// is shown.
						if(DialogResult.Yes == MessageBox.Show(wpp.cApp, str, "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
						{
							File.Copy(importFile.Text, importProfileDestination, true);
						}
						else
						{
							return;
						}
					}			
				}
			}
			catch
			{
				// Any copy error shows one message and leaves the text box unchanged so the user
				// can retry.
				MessageBox.Show(wpp.cApp, "There was an error importing your profile.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//After importing, reset the importDir field
			importFile.Text = "";
			

			MessageBox.Show(wpp.cApp, "Profile imported successfuly.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			//AND call preinitsteps
			wpp.cApp.home();
			wpp.cApp.preInitSteps();
		}
	}
}
