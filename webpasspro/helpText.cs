/*
 * Shows a paged help screen on the shared application panel, taking each page's text from the
 * first row of the resource table. prep clears the panel and sets the window title. layout then
 * rebuilds the panel for the current page, placing labels top to bottom with a running vertical
 * cursor. The next and previous buttons change the page and call layout again. setFocus returns
 * the page to zero and focuses whichever button exists.
 */
using System;
using System.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;

namespace webpasspro {
	public class helpText
	{
		private Button next;
		private Button prev;
		/// <summary>
		/// Index of the help page that layout draws; its switch handles 0 to 5, and any other value
		/// leaves the panel cleared and empty.
		/// </summary>
		public int page;
		public Panel sView;
		/// <summary>
		/// Row height in pixels and the running placement cursor; resetPositions restores these
		/// starting values before each page is drawn.
		/// </summary>
		private int increment = 15;
		private int posY = 2;
		private int posX = 2;


		public helpText()
		 {
		    
		 }		
		
		public void setFocus()
		{
		    // Only resets the index; the page shown does not change until layout runs.
		    page = 0;
		    if (next != null)
		    {
		        next.Focus();
		    }
		    else if (prev != null)
		    {
		        prev.Focus();
		    }
		}
		public void cleanUp()
		{
			
			wpp.cApp.resetPanel();
			sView = wpp.cApp.panel;
			sView.BackColor = Color.White; 
		}
		
		public void resetPositions()
		{
		    increment = 15;
	        posY = 2;
	        posX = 2;
		}
		
		public void prep()
		{
		         	
			wpp.cApp.resetPanel();
			sView = wpp.cApp.panel;		
	        sView.BackColor = Color.White;		
			
 			wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_help"].ToString();
 			
 			
		}

		
		/// <summary>
		/// Places a label at the cursor and moves the cursor down by inc; layout passes inc 0 so
		/// the following label shares the row, offset to the right by this label's width.
		/// </summary>
		private void addStaticText(string id, Font ft, Color c, int inc, int width)
		{
		    Label l = new Label();
		    l.Font = ft;
		    l.ForeColor = c;
		    l.Size = new Size(width, 15);
		    l.Location = new Point(posX, posY);
		    l.Text = 	wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
		    sView.Controls.Add(l);
		    l.Show();
		    posY+=inc;
		}
		
		/// <summary>
		/// Places a label at the given position but still advances the shared cursor posY by inc,
		/// so each call starts the next row.
		/// </summary>
		private void addStaticText(string id, int inc, int posx, int posy, int width)
		{
		    Label l = new Label();
		    l.Size = new Size(width, 15);
		    l.Location = new Point(posx, posy);
		    l.Text = 	wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
		    sView.Controls.Add(l);
		    l.Show();
		    posY+=inc;
		}
		/// <summary>
		/// The incoming b is replaced by a new button, so the caller must store the return value;
		/// eid 0 wires the button to next_Click, any other value to prev_Click.
		/// </summary>
		private Button addButton(Button b, string id, int eid, int px)
		{
		    b = new Button();
			b.Text = wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
		    if (eid == 0)
		    {
			    b.Click += new EventHandler(next_Click);
		    } else
		    {
		        b.Click += new EventHandler(prev_Click);
		    }
			
		    b.Size = new Size(60, 20);
			b.Location = new Point(px, 115);
			b.BackColor = wpp.cApp.BackColor;
			sView.Controls.Add(b);
			b.Show();
			return b;
		}
		
		private void addButtonSet()
		{
            next = addButton(next, "ID_next", 0, 210);
            prev = addButton(prev, "ID_prev", 1, 10);
        }
		public void layout()
		{
			sView.SuspendLayout();
			// The cursor is reset and the panel cleared before drawing, and both button fields are
			// nulled so the focus logic in the click handlers sees only this page's buttons.
			resetPositions();
		    cleanUp();
		    next = null;
		    prev = null;
		    switch (page)
		    {
		        // Example: set1 goes at y 2 and moves posY to 17, then set2 at 17 moves it to 32;
		        // ID_1 sits at (2, 32) without moving posY, and set3 goes at (17, 32) beside it,
		        // then posY is 47.
		        case 0:
		            next = addButton(next, "ID_next", 0, 210);
        		    addStaticText("ID_set1", increment, posX, posY, 260);
        		    addStaticText("ID_set2", increment, posX, posY, 260);
        		    addStaticText("ID_1", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 15);
        		    addStaticText("ID_set3", increment, posX+15, posY, 250); 
        		    addStaticText("ID_2", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 15);
        		    addStaticText("ID_set4", increment, posX+15, posY, 250);
        		    addStaticText("ID_3", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 15);
        		    addStaticText("ID_set28", increment, posX+15, posY, 250); 	
        		    addStaticText("ID_4", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 15);
        		    addStaticText("ID_set29", increment, posX+15, posY, 250); 
		            break;
		        // Middle pages get both buttons; page 0 has only next and page 5 only prev, so
		        // clicking cannot move the page outside 0 to 5.
		        case 1:
		            addButtonSet();
		            addStaticText("ID_help0", increment, posX, posY, 260);
		            addStaticText("ID_help1", increment, posX, posY, 260);
		            addStaticText("ID_help2", increment, posX, posY, 260);
		            addStaticText("ID_help3", increment, posX, posY, 260);
		            addStaticText("ID_help4", increment, posX, posY, 260);
		            addStaticText("ID_help5", increment, posX, posY, 260); 
		            break;
		        case 2:
		            addButtonSet();
		            addStaticText("ID_info", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 30);
		            addStaticText("ID_help6", increment, posX+30, posY, 240);
		            addStaticText("ID_help7", increment, posX, posY, 260);
		            addStaticText("ID_help8", increment, posX, posY, 260);
		            addStaticText("ID_help9", increment, posX, posY, 260);
		            addStaticText("ID_help10", increment, posX, posY, 260);
		            addStaticText("ID_help11", increment, posX, posY, 260);
		            break;
		        case 3:
		            addButtonSet();
		            addStaticText("ID_type", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 35);
		            addStaticText("ID_help12", increment, posX+35, posY, 240);
		            addStaticText("ID_help13", increment, posX, posY, 260);
		            addStaticText("ID_help14", increment, posX, posY, 260);
		            addStaticText("ID_help15", increment, posX, posY, 260);
		            addStaticText("ID_help16", increment, posX, posY, 260);
		            addStaticText("ID_help17", increment, posX, posY, 260);
		            break;
		        case 4:
		            addButtonSet();
		            addStaticText("ID_generateCol", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 55);
		            addStaticText("ID_help18", increment, posX+55, posY, 205);
		            addStaticText("ID_help19", increment, posX, posY, 260);
		            addStaticText("ID_help20", increment, posX, posY, 260);
		            addStaticText("ID_help21", increment, posX, posY, 260);
		            addStaticText("ID_help22", increment, posX, posY, 260);
		            addStaticText("ID_help23", increment, posX, posY, 260);
		            break;
		        case 5:
		            prev = addButton(prev, "ID_prev", 1, 10);
		            addStaticText("ID_help24", increment, posX, posY, 260);
		            addStaticText("ID_help25", increment, posX, posY, 260);
		            addStaticText("ID_help26", increment, posX, posY, 260);
		            addStaticText("ID_help27", increment, posX, posY, 260);
		            addStaticText("ID_help28", increment, posX, posY, 260);
		            addStaticText("ID_help29", increment, posX, posY, 260);
		            break;
		    }
			sView.ResumeLayout();
			sView.Invalidate();
		}
		


        private void next_Click(object sender, EventArgs e)
        {

		    // Focus goes to next if the new page has it, otherwise to prev, so keyboard focus
		    // stays on a button that exists.
		    page++;
		    layout();
		    if (next != null)
		    {
		        next.Focus();
		    }
		    else if (prev != null)
		    {
		        prev.Focus();
		    }            
        }
		private void prev_Click(object sender, EventArgs e)
        {

		    // Prefers prev, falling back to next on the first page, which has no prev button.
		    page--;
		    layout();
		    if (prev != null)
		    {
		        prev.Focus();
		    }
		    else if (next != null)
		    {
		        next.Focus();
		    }            
        }
	}
}
