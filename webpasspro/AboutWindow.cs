/*
 * Builds the about screen on the shared application panel. The constructor loads a bitmap from the
 * resource manager once. prep then clears the panel, takes the window title from the resource
 * table, adds a version label, and sets the bitmap as background.
 */
using System;
using System.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;

namespace webpasspro
{
	public class AboutWindow
	{
		private Panel sView;
		private System.Drawing.Bitmap bmp;
		
		public AboutWindow()
		{
		    bmp = (System.Drawing.Bitmap)wpp.cApp.rm.GetObject("welvevel");
		}
		public void prep()
		{
		
		    wpp.cApp.resetPanel();
		    sView = wpp.cApp.panel;
		    sView.SuspendLayout();
		    sView.BackColor = Color.White;		
			
 			wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_about"].ToString();
		  	
			Label l = new Label();
			l.Font = new Font("Arial", 10, FontStyle.Bold);
			l.Text = "Version: " + wpp.cApp.version;
 			l.Size = new System.Drawing.Size(50, 15);
    		l.Refresh();
    		l.BackColor = Color.Transparent;
    		l.AutoSize = true;
    		// The horizontal centring uses the label's width as it stands after the size and
    		// AutoSize settings above.
    		l.Location = new Point((sView.Width-l.Width)/2, 123);
		    sView.Controls.Add(l);
		    l.Show();
		    

			try {
 				sView.BackgroundImage = bmp;
 			} catch 
 			{}
 			
 			sView.ResumeLayout();
			sView.Invalidate();
		}
	}
}
