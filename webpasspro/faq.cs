/*
 * Shows a paged FAQ inside the shared panel of wpp.cApp, one of 22 screens (page 0 to 21), built
 * from text in row 0 of the first table of wpp.cApp.rsrc. prep or cleanUp must run before layout,
 * because layout works on the sView panel they fetch. layout clears the panel, resets the drawing
 * cursor and adds labels and Next/Prev buttons for the current page. The button handlers change
 * page by one, call layout again and then move focus to a surviving button.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Drawing;
using System.Windows.Forms;

namespace webpasspro {
	public class faq {
		/// <summary>
		/// Vertical step between rows. It equals the 15-pixel label height, so the rows stack
		/// without overlapping.
		/// </summary>
		int increment = 15;
		/// <summary>
		/// Drawing cursor for the next label. It starts at (2,2), and resetPositions puts it back
		/// there for each new page.
		/// </summary>
		int posY = 2;
		int posX = 2;
		public faq() {

		}

		/// <summary>
		/// Index of the screen that layout builds. The case labels cover 0 to 21, and any other
		/// value leaves the panel empty with no buttons.
		/// </summary>
		public int page;

		/// <summary>
		/// These fields hold the buttons of the current page only. layout sets both to null first,
		/// so a null field means that button is absent on this page.
		/// </summary>
		Button next;
		Button prev;

		/// <summary>
		/// Panel that all controls are added to. It is null until prep or cleanUp assigns it.
		/// </summary>
		Panel sView;

		/// <summary>
		/// Sets page back to 0 but does not rebuild anything. The focused button is whichever one
		/// the last layout created, and the first page shows only at the next layout call.
		/// </summary>
		public void setFocus() {
			page = 0;
			if(next != null) {
				next.Focus();
			} else if(prev != null) { 
				prev.Focus();
			}
		}

		/// <summary>
		/// Lets wpp.cApp reset its panel, then takes the panel it now exposes as sView.
		/// </summary>
		public void cleanUp() {
			wpp.cApp.resetPanel();
			sView = wpp.cApp.panel;
			sView.BackColor = Color.White;
		}

		/// <summary>
		/// Restores the cursor to the first-row values so every page starts at the top-left.
		/// </summary>
		public void resetPositions() {
			increment = 15;
			posY = 2;
			posX = 2;
		}

		/// <summary>
		/// Draws a styled label at the cursor. Callers pass inc 0 for the bold red "ID_q"/"ID_a"
		/// markers, so the following text label shares their row. A missing column id makes the
		/// DataRow indexer throw ArgumentException.
		/// </summary>
		void addStaticText(string id, Font ft, Color c, int inc, int width) {
			Label l = new Label();
			l.Font = ft;
			l.ForeColor = c;
			l.Size = new Size(width, 15);
			l.Location = new Point(posX, posY);
			l.Text = wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
			sView.Controls.Add(l);
			l.Show();
			// The cursor moves down only by inc. With inc 0 the next label lands on the same line.
			posY+=inc;
		}

		/// <summary>
		/// Draws a plain label at an explicit position, yet still advances the shared posY. Callers
		/// pass the current posY, so each call fills a row and moves down 15. Example for page 0:
		/// ID_q at (2,2), ID_qa1 at (22,2), then posY is 17; ID_a at (2,17), ID_qa2 at (22,17),
		/// then posY is 32. qa3 to qa6 go at 32, 47, 62 and 77, ending at 92, above the buttons at
		/// y 115.
		/// </summary>
		void addStaticText(string id, int inc, int posx, int posy, int width) {
			Label l = new Label();
			l.Size = new Size(width, 15);
			l.Location = new Point(posx, posy);
			l.Text = wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
			sView.Controls.Add(l);
			l.Show();
			posY+=inc;
		}

		/// <summary>
		/// Creates a new 60x20 button with localized text and returns it for the caller to store.
		/// An eid of 0 wires next_Click, and any other value wires prev_Click.
		/// </summary>
		Button addButton(Button b, string id, int eid, int px) {
			b = new Button();
			b.Text = wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
			if(eid == 0) {
				b.Click += new EventHandler(next_Click);
			} else {
				b.Click += new EventHandler(prev_Click);
			}
			b.Size = new Size(60, 20);
			b.BackColor = wpp.cApp.BackColor;
			// The row at y 115 sits below the lowest label row, which ends at 92 when a page has
			// six rows.
			b.Location = new Point(px, 115);
			sView.Controls.Add(b);
			b.Show();
			return b;
		}

		/// <summary>
		/// Used on the middle pages, which need both buttons. Prev sits at x 10 and Next at x 210.
		/// </summary>
		void addButtonSet() {
			next = addButton(next, "ID_next", 0, 210);
			prev = addButton(prev, "ID_prev", 1, 10);
		}

		/// <summary>
		/// Same panel reset as cleanUp, plus the caption is set to the "ID_welcome" text.
		/// </summary>
		public void prep() {
			wpp.cApp.resetPanel();
			sView = wpp.cApp.panel;
			sView.BackColor = Color.White;
			wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_welcome"].ToString();
		}

		/// <summary>
		/// Rebuilds the panel for page. sView must already be set: on the first call a null sView
		/// makes SuspendLayout throw.
		/// </summary>
		public void layout() {
			sView.SuspendLayout();

			resetPositions();
			// cleanUp replaces sView, so the old panel's controls are not reused and every label
			// below goes onto the freshly reset panel.
			cleanUp();
			next = null;
			prev = null;

			// Page 0 gets only Next and page 21 gets only Prev, which keeps clicks within 0 to 21.
			// Pages that begin a new question set the caption from an "ID_qN" key. Pages that
			// don't assign wpp.cApp.Text keep whatever caption was set last.
			switch(page) {
				case 0:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q1"].ToString();
					next = addButton(next, "ID_next", 0, 210);
					// Marker drawn at x 2 with inc 0. The text after it is placed at posX + 20,
					// which is x 22, with width 250, so its right edge at 272 stays aligned with
					// the 260-wide full rows.
					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa1", increment, posX + 20, posY, 250);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa2", increment, posX + 20, posY, 250);
					addStaticText("ID_qa3", increment, posX, posY, 260);
					addStaticText("ID_qa4", increment, posX, posY, 260);
					addStaticText("ID_qa5", increment, posX, posY, 260);

					addStaticText("ID_qa6", increment, posX, posY, 260);
				break;
				case 1:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q2"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa7", increment, posX + 20, posY, 250);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa8", increment, posX + 20, posY, 250);
					addStaticText("ID_qa9", increment, posX, posY, 260);

					addStaticText("ID_qa10", increment, posX, posY, 260);
					addStaticText("ID_qa11", increment, posX, posY, 260);
					addStaticText("ID_qa12", increment, posX, posY, 260);
				break;
				case 2:
					addButtonSet();
					addStaticText("ID_qa13", increment, posX, posY, 260);
					addStaticText("ID_qa14", increment, posX, posY, 260);
					addStaticText("ID_qa15", increment, posX, posY, 260);
					addStaticText("ID_qa16", increment, posX, posY, 260);
					addStaticText("ID_qa17", increment, posX, posY, 260);
					addStaticText("ID_qa18", increment, posX, posY, 260);
				break;
				case 3:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q3"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa19", increment, posX + 20, posY, 250);

					addStaticText("ID_qa20", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa21", increment, posX + 20, posY, 250);

					addStaticText("ID_qa22", increment, posX, posY, 260);
					addStaticText("ID_qa23", increment, posX, posY, 260);
					addStaticText("ID_qa24", increment, posX, posY, 260);
				break;
				case 4:
					addButtonSet();
					addStaticText("ID_qa25", increment, posX, posY, 260);
					addStaticText("ID_qa26", increment, posX, posY, 260);
					addStaticText("ID_qa27", increment, posX, posY, 260);
					addStaticText("ID_qa28", increment, posX, posY, 260);
					addStaticText("ID_qa29", increment, posX, posY, 260);
					addStaticText("ID_qa30", increment, posX, posY, 260);
				break;
				case 5:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q4"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa31", increment, posX + 20, posY, 250);

					addStaticText("ID_qa32", increment, posX, posY, 260);
					addStaticText("ID_qa33", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					
					addStaticText("ID_qa34", increment, posX + 20, posY, 250);
					addStaticText("ID_qa35", increment, posX, posY, 260);
					addStaticText("ID_qa36", increment, posX, posY, 260);
				break;
				case 6:
					addButtonSet();
					addStaticText("ID_qa37", increment, posX, posY, 260);
					addStaticText("ID_qa38", increment, posX, posY, 260);
					addStaticText("ID_qa39", increment, posX, posY, 260);
					addStaticText("ID_qa40", increment, posX, posY, 260);
					addStaticText("ID_qa41", increment, posX, posY, 260);
					addStaticText("ID_qa42", increment, posX, posY, 260);
				break;
				case 7:
					addButtonSet();
					addStaticText("ID_qa43", increment, posX, posY, 260);
					addStaticText("ID_qa44", increment, posX, posY, 260);
					addStaticText("ID_qa45", increment, posX, posY, 260);
					addStaticText("ID_qa46", increment, posX, posY, 260);
					addStaticText("ID_qa47", increment, posX, posY, 260);
					addStaticText("ID_qa48", increment, posX, posY, 260);
				break;
				case 8:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q5"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa49", increment, posX + 20, posY, 250);

					addStaticText("ID_qa50", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					
					addStaticText("ID_qa51", increment, posX + 20, posY, 250);
					addStaticText("ID_qa52", increment, posX, posY, 260);
					addStaticText("ID_qa53", increment, posX, posY, 260);
					addStaticText("ID_qa54", increment, posX, posY, 260);
				break;
				case 9:
					addButtonSet();
					addStaticText("ID_qa55", increment, posX, posY, 260);
					addStaticText("ID_qa56", increment, posX, posY, 260);
					addStaticText("ID_qa57", increment, posX, posY, 260);
					addStaticText("ID_qa58", increment, posX, posY, 260);
					addStaticText("ID_qa59", increment, posX, posY, 260);
					addStaticText("ID_qa60", increment, posX, posY, 260);
				break;
				case 10:
					addButtonSet();
					addStaticText("ID_qa61", increment, posX, posY, 260);
					addStaticText("ID_qa62", increment, posX, posY, 260);
					addStaticText("ID_qa63", increment, posX, posY, 260);
					addStaticText("ID_qa64", increment, posX, posY, 260);
					addStaticText("ID_qa65", increment, posX, posY, 260);
					addStaticText("ID_qa66", increment, posX, posY, 260);
				break;
				case 11:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q6"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa67", increment, posX + 20, posY, 250);

					addStaticText("ID_qa68", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					
					addStaticText("ID_qa69", increment, posX + 20, posY, 250);
					addStaticText("ID_qa70", increment, posX, posY, 260);
					addStaticText("ID_qa71", increment, posX, posY, 260);
					addStaticText("ID_qa72", increment, posX, posY, 260);
				break;
				case 12:
					addButtonSet();
					addStaticText("ID_qa73", increment, posX, posY, 260);
					addStaticText("ID_qa74", increment, posX, posY, 260);
					addStaticText("ID_qa75", increment, posX, posY, 260);
					addStaticText("ID_qa76", increment, posX, posY, 260);
					addStaticText("ID_qa77", increment, posX, posY, 260);
					addStaticText("ID_qa78", increment, posX, posY, 260);
				break;
				case 13:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q7"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa79", increment, posX + 20, posY, 250);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);

					addStaticText("ID_qa80", increment, posX + 20, posY, 250);
					addStaticText("ID_qa81", increment, posX, posY, 260);
					addStaticText("ID_qa82", increment, posX, posY, 260);
					addStaticText("ID_qa83", increment, posX, posY, 260);
					addStaticText("ID_qa84", increment, posX, posY, 260);
				break;
				case 14:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q8"].ToString();
					addButtonSet();

					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa85", increment, posX + 20, posY, 250);

					addStaticText("ID_qa86", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);

					addStaticText("ID_qa87", increment, posX + 20, posY, 250);
					addStaticText("ID_qa88", increment, posX, posY, 260);
					addStaticText("ID_qa89", increment, posX, posY, 260);
					addStaticText("ID_qa90", increment, posX, posY, 260);
				break;
				case 15:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q9"].ToString();
					addButtonSet();
					
					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa91", increment, posX + 20, posY, 250);
					addStaticText("ID_qa92", increment, posX, posY, 260);
					addStaticText("ID_qa93", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);

					addStaticText("ID_qa94", increment, posX + 20, posY, 250);
					addStaticText("ID_qa95", increment, posX, posY, 260);
					addStaticText("ID_qa96", increment, posX, posY, 260);
				break;
				case 16:
					addButtonSet();
					addStaticText("ID_qa97", increment, posX, posY, 260);
					addStaticText("ID_qa98", increment, posX, posY, 260);
					addStaticText("ID_qa99", increment, posX, posY, 260);
					addStaticText("ID_qa100", increment, posX, posY, 260);
					addStaticText("ID_qa101", increment, posX, posY, 260);
					addStaticText("ID_qa102", increment, posX, posY, 260);
				break;
				case 17:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q10"].ToString();
					addButtonSet();
					
					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa103", increment, posX + 20, posY, 250);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa104", increment, posX + 20, posY, 250);
					addStaticText("ID_qa105", increment, posX, posY, 260);
					addStaticText("ID_qa106", increment, posX, posY, 260);
					addStaticText("ID_qa107", increment, posX, posY, 260);
					addStaticText("ID_qa108", increment, posX, posY, 260);
				break;
				case 18:
					addButtonSet();					
					addStaticText("ID_qa109", increment, posX, posY, 260);
					addStaticText("ID_qa110", increment, posX, posY, 260);
					addStaticText("ID_qa111", increment, posX, posY, 260);
					addStaticText("ID_qa112", increment, posX, posY, 260);
					addStaticText("ID_qa113", increment, posX, posY, 260);
					addStaticText("ID_qa114", increment, posX, posY, 260);
				break;
				case 19:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q11"].ToString();
					addButtonSet();
					
					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa115", increment, posX + 20, posY, 250);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa116", increment, posX + 20, posY, 250);
					addStaticText("ID_qa117", increment, posX, posY, 260);
					addStaticText("ID_qa118", increment, posX, posY, 260);
					addStaticText("ID_qa119", increment, posX, posY, 260);
					addStaticText("ID_qa120", increment, posX, posY, 260);
				break;
				case 20:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q12"].ToString();
					addButtonSet();
					
					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa121", increment, posX + 20, posY, 250);
					addStaticText("ID_qa122", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa123", increment, posX + 20, posY, 250);
					addStaticText("ID_qa124", increment, posX, posY, 260);
					addStaticText("ID_qa125", increment, posX, posY, 260);
					addStaticText("ID_qa126", increment, posX, posY, 260);
				break;
				case 21:
					wpp.cApp.Text = wpp.cApp.rsrc.Tables[0].Rows[0]["ID_q13"].ToString();
					// The last page creates only Prev, so next stays null and next_Click cannot
					// run past page 21.
					prev = addButton(prev, "ID_prev", 1, 10);
					
					addStaticText("ID_q", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa127", increment, posX + 20, posY, 250);
					addStaticText("ID_qa128", increment, posX, posY, 260);
					addStaticText("ID_a", new Font("Arial", 8, FontStyle.Bold), Color.Red, 0, 20);
					addStaticText("ID_qa129", increment, posX + 20, posY, 250);
					addStaticText("ID_qa130", increment, posX, posY, 260);
					addStaticText("ID_qa131", increment, posX, posY, 260);
					addStaticText("ID_qa132", increment, posX, posY, 260);
				break;
				
			}
			// ResumeLayout and Invalidate run on the panel that cleanUp installed, so the new
			// controls are laid out and repainted.
			sView.ResumeLayout();
			sView.Invalidate();
		}

		/// <summary>
		/// Moves forward one page. After the rebuild, focus goes to Next, or to Prev on page 21
		/// where Next does not exist.
		/// </summary>
		private void next_Click(object sender, EventArgs e) {
			page++;
			layout();
			if(next != null) {
				next.Focus();
			} else if(prev != null) { 
				prev.Focus();
			}
		}		

		/// <summary>
		/// Moves back one page. After the rebuild, focus goes to Prev, or to Next on page 0 where
		/// Prev does not exist.
		/// </summary>
		private void prev_Click(object sender, EventArgs e) {
			page--;
			layout();
			if(prev != null) {
				prev.Focus();
			} else if(next != null) {
				next.Focus();
			}
		}
	}
}
