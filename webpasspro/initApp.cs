/*
 * Runs a six-page first-run wizard inside the main window's panel. The page number lives in
 * wpp.cApp.initState: each click handler changes it and calls layout, which clears the panel and
 * builds that page again. Page 3 collects nine text answers. validate_Click checks them and
 * saveFormData copies them into string fields that outlive each rebuild, so page 4 can show them
 * and page 3 can be refilled. On confirmation, createCypher_Click combines the answers into a
 * checksum and a 128-character array and stores both in the current profile. All shown text comes
 * from the first row of the first table in wpp.cApp.rsrc, looked up by column id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace webpasspro
{
	 /// <summary>
	 /// Keeps the wizard's controls, layout cursor and saved answers between page rebuilds; which
	 /// page is showing is read from wpp.cApp.initState, not stored here.
	 /// </summary>
	 public class initApp 
	 {
        /// <summary>
        /// Set only by layout, which builds new buttons for each page; page 0 builds only next, so
        /// the focus helpers test both for null before use.
        /// </summary>
        Button  next;
        Button  prev;
        /// <summary>
        /// Labels reused by pages 3, 4 and 5; each page puts new Label objects into them, and
        /// validate_Click writes its messages into st1, the first heading of page 3.
        /// </summary>
        Label   st1;
        Label   st2;
        Label   st3,st4,st5;
        Label   st6,st7,st8;
        Label   st9,st10,st11;
        Label   st12,st13,st14;
        Label   st15,st16,st17;
        Label   st18,st19;
        /// <summary>
        /// Trimmed answers as saveFormData assigns them: ln from loveName, fr from favRel, fi from
        /// favIcecream, fc from favColor, bn from bestFName, pn from petsName, l4 from ssn, ph from
        /// phone, tn from teacher. Starting them as empty strings means page 3 first shows blank
        /// boxes and pages 4 and createCypher_Click never concatenate null.
        /// </summary>
        string  ln,fr,fi,fc,bn,ph,l4,pn,tn;
        /// <summary>
        /// These boxes exist only after layout(3) has run; validate_Click, saveFormData and the
        /// page-3 focus calls read them, so none of those may run before that page is built.
        /// </summary>
        FilterTextBox loveName;
        FilterTextBox favRel;
        FilterTextBox favColor;
        FilterTextBox favIcecream;
        FilterTextBox bestFName;
        FilterTextBox petsName;
        FilterTextBox ssn;
        FilterTextBox phone;
        FilterTextBox teacher;
        /// <summary>
        /// Panel that every control is added to; prep and cleanUp take it again from wpp.cApp.panel
        /// after each reset.
        /// </summary>
        Panel   sView;

        /// <summary>
        /// Counter for the checksum loop in createCypher_Click; the translate loops declare their
        /// own local i, which hides this field.
        /// </summary>
        int i;
        /// <summary>
        /// Layout cursor: the page code and addStaticText move posY down by increment;
        /// resetPositions puts it back at (2,2) with a 15-pixel step.
        /// </summary>
        int increment;
        int posX;
        int posY;

        /// <summary>
        /// Only clears the answers; no control exists until prep and layout have run.
        /// </summary>
        public initApp()
        {
           ln="";
           fr="";
           fi="";
           fc="";
           bn="";
           ph="";
           l4="";
           pn="";
           tn="";
        }
        /// <summary>
        /// Puts keyboard focus on the page in initState: on pages 0 to 2 the back button is tried
        /// before the forward button, on page 3 the first answer box gets focus, and any other
        /// state is left alone.
        /// </summary>
        public void setFocus()
        {
            int x=wpp.cApp.initState;
            if(x<3)
            {
               if(prev!=null)
               {
                 prev.Focus();
                 return;
               }
               if(next!=null)
               {
                 next.Focus();
                 return;
               }
            }
            else if(x==3)
            {
               loveName.Focus();
               return;
            }

        }
        /// <summary>
        /// Must run before the first layout call, because layout calls sView.SuspendLayout before
        /// its own cleanUp assigns sView again.
        /// </summary>
        public void prep()
        {
           wpp.cApp.resetPanel();
           sView=wpp.cApp.panel;
           sView.BackColor=Color.White;
           // Window title is set to the welcome string; later pages replace it with their own
           // titles.
           wpp.cApp.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_welcome"].ToString();
        }
        /// <summary>
        /// Only validate_Click calls this, after its checks pass, so page 4 and createCypher_Click
        /// always read answers that passed validation.
        /// </summary>
        public void saveFormData()
        {
            ln = loveName.Text.Trim();
            fc = favColor.Text.Trim();
            fi = favIcecream.Text.Trim();
            fr = favRel.Text.Trim();
            bn = bestFName.Text.Trim();
            pn = petsName.Text.Trim();
            l4 = ssn.Text.Trim();
            ph = phone.Text.Trim();
            tn = teacher.Text.Trim();
        }
        /// <summary>
        /// Called by complete_Click so that a later run of the wizard starts with empty boxes.
        /// </summary>
        public void resetFormData()
        {
            ln="";
            fc="";
            fi="";
            fr="";
            bn="";
            pn="";
            l4="";
            ph="";
            tn="";
        }
        /// <summary>
        /// Same as prep without touching the title; layout calls it to start each page on an empty
        /// white panel.
        /// </summary>
        public void cleanUp()
        {
           wpp.cApp.resetPanel();
           sView=wpp.cApp.panel;
           sView.BackColor=Color.White;
        }
        /// <summary>
        /// Writes only data[start] to data[stop-1] and returns the same array, so
        /// createCypher_Click can fill the two halves of one array with translateOne and
        /// translateTwo. Each char is shifted by its index. The shifted char is kept only when it
        /// is a lowercase letter or a digit; otherwise the original char is used. Even indexes then
        /// go through simpleConvOne and odd indexes through simpleConvTwo.
        /// </summary>
        public char [] translateOne(string src,int start, int stop,char [] data)
        {
           int j=0;
           char [] srcArray=src.ToCharArray();
           char newTranslatedChar;
           byte hold;
           for(int i=start;i<stop;i++)
           {
             // The cast to byte keeps only the low 8 bits of the char, so the shift is added to a
             // value from 0 to 255.
             hold=(byte)srcArray[i];
             // Example: 'a' (97) at index 2 becomes 'c' (99), a lowercase letter, so simpleConvOne
             // gets 'c'. 'z' (122) at index 3 becomes '}' (125), which is neither a letter nor a
             // digit, so the odd branch converts the original 'z' instead.
             newTranslatedChar=(char)(hold+i);
             if(j>=10)j=0;
             // Even index uses table one and odd index uses table two; translateTwo uses the
             // opposite pairing.
             if((i%2)==0)
             {
               if((((char.IsLetter(newTranslatedChar))&&(char.IsLower(newTranslatedChar)))||(char.IsDigit(newTranslatedChar))))
               {
                 data[i]=simpleConvOne(newTranslatedChar);
               }
               else
               {
                 data[i]=simpleConvOne(srcArray[i]);
               }
             }
             else
             {
               if((((char.IsLetter(newTranslatedChar))&&(char.IsLower(newTranslatedChar)))||(char.IsDigit(newTranslatedChar))))
               {
                 data[i]=simpleConvTwo(newTranslatedChar);
               }
               else
               {
                 data[i]=simpleConvTwo(srcArray[i]);
               }
             }
           }
           return(data);
        }
        /// <summary>
        /// Walks its range like translateOne, but even indexes use simpleConvTwo and odd ones
        /// simpleConvOne. The shift added is j, which is 0 throughout the loop, so the shifted char
        /// is the byte-truncated source char. The test then chooses between that value and the
        /// original char.
        /// </summary>
        public char [] translateTwo(string src,int start, int stop,char [] data)
        {
           int j=0;
           char [] srcArray=src.ToCharArray();
           char newTranslatedChar;
           byte hold;
           for(int i=start;i<stop;i++)
           {
             hold=(byte)srcArray[i];
             newTranslatedChar=(char)(hold+j);
             if(j>=10)j=0;
             // Example: '5' at index 41 stays '5' after the zero shift; it is a digit, so the odd
             // branch passes it to simpleConvOne.
             if((i%2)==0)
             {
               if((((char.IsLetter(newTranslatedChar))&&(char.IsLower(newTranslatedChar)))||(char.IsDigit(newTranslatedChar))))
               {
                 data[i]=simpleConvTwo(newTranslatedChar);
               }
               else
               {
                 data[i]=simpleConvTwo(srcArray[i]);
               }
             }
             else
             {
               if((((char.IsLetter(newTranslatedChar))&&(char.IsLower(newTranslatedChar)))||(char.IsDigit(newTranslatedChar))))
               {
                 data[i]=simpleConvOne(newTranslatedChar);
               }
               else
               {
                 data[i]=simpleConvOne(srcArray[i]);
               }
             }
           }
           return(data);
        }
        /// <summary>
        /// Fixed substitution for digits, lowercase letters, space and a few punctuation marks.
        /// Different inputs can give the same output, so the result cannot be mapped back to the
        /// input.
        /// </summary>
        public char simpleConvOne(char c)
        {
          switch(c)
          {
            case '0':
              return('2');
            case '1':
              return('4');
            case '2':
              return('m');
            case '3':
              return('C');
            case '4':
              return('6');
            case '5':
              return('7');
            case '6':
              return('8');
            case '7':
              return('Q');
            case '8':
              return('9');
            case '9':
              return('E');
            case 'a':
              return('C');
            case 'b':
              return('6');
            case 'c':
              return('2');
            case 'd':
              return('1');
            case 'e':
              return('N');
            case 'f':
              return('7');
            case 'g':
              return('d');
            case 'h':
              return('3');
            case 'i':
              return('R');
            case 'j':
              return('4');
            case 'k':
              return('g');
            case 'l':
              return('2');
            case 'm':
              return('Y');
            case 'n':
              return('g');
            case 'o':
              return('T');
            case 'p':
              return('3');
            case 'q':
              return('6');
            case 'r':
              return('o');
            case 's':
              return('l');
            case 't':
              return('2');
            case 'u':
              return('8');
            case 'v':
              return('q');
            case 'w':
              return('p');
            case 'x':
              return('s');
            case 'y':
              return('b');
            case 'z':
              return('7');
            case ' ':
              return('m');
            case '_':
              return('I');
            case '@':
              return('6');
            case '.':
              return('H');
            case ',':
              return('k');
            case '/':
              return('R');
            case '=':
              return('1');
            case '|':
              return('7');
            case '\\':
              return('3');
            case '!':
              return('p');
            case ':':
              return('a');
            // Every char without its own case lands here, including uppercase letters and any
            // punctuation not listed above.
            default:
              return('z');
          }
        }
        /// <summary>
        /// Second table with the same set of input keys as simpleConvOne but its own outputs and
        /// its own default; the translate methods alternate between the two tables by index parity.
        /// </summary>
        public char simpleConvTwo(char c)
        {
          switch(c)
          {
            case '0':
              return('5');
            case '1':
              return('2');
            case '2':
              return('T');
            case '3':
              return('J');
            case '4':
              return('0');
            case '5':
              return('7');
            case '6':
              return('z');
            case '7':
              return('A');
            case '8':
              return('3');
            case '9':
              return('e');
            case 'a':
              return('9');
            case 'b':
              return('c');
            case 'c':
              return('6');
            case 'd':
              return('b');
            case 'e':
              return('p');
            case 'f':
              return('F');
            case 'g':
              return('1');
            case 'h':
              return('Z');
            case 'i':
              return('O');
            case 'j':
              return('3');
            case 'k':
              return('h');
            case 'l':
              return('5');
            case 'm':
              return('u');
            case 'n':
              return('2');
            case 'o':
              return('W');
            case 'p':
              return('w');
            case 'q':
              return('u');
            case 'r':
              return('6');
            case 's':
              return('n');
            case 't':
              return('4');
            case 'u':
              return('s');
            case 'v':
              return('e');
            case 'w':
              return('Y');
            case 'x':
              return('8');
            case 'y':
              return('O');
            case 'z':
              return('3');
            case ' ':
              return('L');
            case '_':
              return('d');
            case '@':
              return('9');
            case '.':
              return('7');
            case ',':
              return('4');
            case '/':
              return('v');
            case '=':
              return('0');
            case '|':
              return('9');
            case '\\':
              return('1');
            case '!':
              return('A');
            case ':':
              return('e');
            default:
              return('3');
          }
        }
       
        /// <summary>
        /// Puts a label at the shared cursor (posX,posY) with the given font and color, then moves
        /// posY by inc. Page 0 passes inc 0, so the next label starts on the same row.
        /// </summary>
        private void addStaticText(string id,Font ft,Color c,int inc,int width)
        {
           Label stNewText=new Label();
           stNewText.Font=ft;
           stNewText.ForeColor=c;
           stNewText.Size = new System.Drawing.Size(width,15);
           stNewText.Location = new System.Drawing.Point(posX,posY);
           stNewText.Text=wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
           sView.Controls.Add(stNewText);
           stNewText.Show();
           posY +=inc;
        }
        /// <summary>
        /// Position comes from the arguments, but posY still moves by inc, so callers that pass
        /// posY get rows stacked downward. Page 0 example: two 15-pixel rows from posY 2 leave posY
        /// at 32. The red "ID_1" label goes at (2,32) without moving the cursor, "ID_set3" goes at
        /// (17,32), and posY becomes 47.
        /// </summary>
        private void addStaticText(string id,int inc,int posx,int posy,int width)
        {
           Label stNewText=new Label();
           stNewText.Size = new System.Drawing.Size(width,15);
           stNewText.Location = new System.Drawing.Point(posx,posy);
           stNewText.Text=wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
           sView.Controls.Add(stNewText);
           stNewText.Show();
           posY +=inc;
        }
        /// <summary>
        /// The incoming b is replaced by a new Button, so the caller must store the return value.
        /// eid 0 wires next_Click and any other value wires prev_Click. Every button made here sits
        /// at y 115 and takes the main window's background color.
        /// </summary>
        private Button addButton(Button b, string id, int eid, int px)
        {
           b=new Button();
           b.Text=wpp.cApp.rsrc.Tables[0].Rows[0][id].ToString();
           if(eid==0)
           {
             b.Click+= new System.EventHandler(next_Click);
           }
           else
           {
             b.Click+= new System.EventHandler(prev_Click); 
           }
           b.Size = new System.Drawing.Size(60, 20);
           b.Location = new System.Drawing.Point(px,115);
           b.BackColor=wpp.cApp.BackColor;
           sView.Controls.Add(b);
           b.Show();
		   return(b);
        }
        /// <summary>
        /// Forward at x 210 and back at x 10; used by pages 1 and 2.
        /// </summary>
        private void addButtonSet()
        {
           next=addButton(next, "ID_next",0,210);
           prev=addButton(prev, "ID_prev",1,10);
        }
        public void resetPositions()
        {
           increment=15;
           posY=2;
           posX=2;
        }
        /// <summary>
        /// Builds the page for one wizard state. State 0 is an intro with only a forward button, 1
        /// and 2 are text pages with both buttons, 3 is the answer form, 4 the confirmation and 5
        /// the completion page. Any other value leaves the panel empty. Every handler calls this
        /// right after changing initState.
        /// </summary>
        public void layout(int state)
        {
           sView.SuspendLayout();
           resetPositions();
           cleanUp();
           switch(state)
           {
              case 0:
                 next=addButton(next,"ID_next",0,210);
                 addStaticText("ID_set1",increment,posX,posY,260);
                 addStaticText("ID_set2",increment,posX,posY,260);
                 // Narrow bold red labels are drawn on the current row without moving the cursor;
                 // the text that follows is indented 15 pixels so it sits to their right.
                 addStaticText("ID_1",new Font("Arial",8, FontStyle.Bold),Color.Red,0,15);
                 addStaticText("ID_set3",increment,posX+15,posY,250);
                 addStaticText("ID_2",new Font("Arial",8, FontStyle.Bold),Color.Red,0,15);
                 addStaticText("ID_set4",increment,posX+15,posY,250);
                 addStaticText("ID_3",new Font("Arial",8, FontStyle.Bold),Color.Red,0,15);
                 addStaticText("ID_set28",increment,posX+15,posY,250);
                 addStaticText("ID_4",new Font("Arial",8, FontStyle.Bold),Color.Red,0,15);
                 addStaticText("ID_set29",increment,posX+15,posY,250);
              break;
              case 1:
                 addButtonSet();
                 addStaticText("ID_set5",increment,posX,posY,260);
                 addStaticText("ID_set6",increment,posX,posY,260);
                 addStaticText("ID_set7",increment,posX,posY,260);
                 addStaticText("ID_set8",increment,posX,posY,260);
                 addStaticText("ID_set9",increment,posX,posY,260);
              break;
              case 2:
                 addButtonSet();
                 addStaticText("ID_set10",increment,posX,posY,260);
                 addStaticText("ID_set11",increment,posX,posY,260);
                 addStaticText("ID_set12",increment,posX,posY,260);
                 addStaticText("ID_set13",increment,posX,posY,260);
              break;
              case 3:
                 // Each answer uses a heading row of 15 pixels and a caption-and-box row of 25
                 // pixels, so each block adds 40. After the two top headings posY is 32; nine
                 // blocks end at 392, where the buttons go.
                 wpp.cApp.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_config"].ToString();
                 st1=new Label();
                 increment=15;
                 posY=2;
                 posX=2;
                 st1.Size = new System.Drawing.Size(230,15);
                 st1.Location = new System.Drawing.Point(posX,posY);
                 st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set14"].ToString();
                 sView.Controls.Add(st1);
                 st1.Show();
                 posY +=increment;
                 posX=2;
                 st2=new Label();
                 st2.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set15"].ToString();
                 st2.Size = new System.Drawing.Size(230,15);
                 st2.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st2);
                 st2.Show();
                 posY +=increment;
                 st3=new Label();
                 st3.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_name"].ToString();
                 st3.Size = new System.Drawing.Size(40,15);
                 // The caption sits 3 pixels below the box's top edge and 10 pixels in; the box
                 // starts 70 pixels right of posX.
                 st3.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st3);
                 st3.Show();
                 // Text answers use FilterTextBox(0), while ssn and phone below use
                 // FilterTextBox(1). Each box is filled from its saved field, so returning from
                 // page 4 shows the earlier answers.
                 loveName=new FilterTextBox(0);
                 loveName.Text=ln;
                 loveName.MaxLength=30;
                 loveName.Size = new System.Drawing.Size(80,15);
                 loveName.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(loveName);
                 loveName.Show();
                 posY +=increment+10;
				 
                 st4=new Label();
                 st4.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set16"].ToString();
                 st4.Size = new System.Drawing.Size(230,15);
                 st4.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st4);
                 st4.Show();
                 posY +=increment;
                 st5=new Label();
                 st5.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_name"].ToString();
                 st5.Size = new System.Drawing.Size(40,15);
                 st5.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st5);
                 st5.Show();
                 favRel=new FilterTextBox(0);
                 favRel.Text=fr;
                 favRel.Size = new System.Drawing.Size(120,15);
                 favRel.MaxLength=30;
                 favRel.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(favRel);
                 favRel.Show();
                 posY +=increment+10;
                 st6=new Label();
                 st6.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set17"].ToString();
                 st6.Size = new System.Drawing.Size(230,15);
                 st6.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st6);
                 st6.Show();
                 posY +=increment;
                 st7=new Label();
                 st7.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_name"].ToString();
                 st7.Size = new System.Drawing.Size(40,15);
                 st7.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st7);
                 st7.Show();
                 bestFName=new FilterTextBox(0);
                 bestFName.Text=bn;
                 bestFName.Size = new System.Drawing.Size(120,15);
                 bestFName.MaxLength=30;
                 bestFName.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(bestFName);
                 bestFName.Show();
                 posY +=increment+10;
                 st8=new Label();
                 st8.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set18"].ToString();
                 st8.Size = new System.Drawing.Size(230,15);
                 st8.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st8);
                 st8.Show();
                 posY +=increment;
                 st9=new Label();
                 st9.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_color"].ToString();
                 st9.Size = new System.Drawing.Size(40,15);
                 st9.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st9);
                 st9.Show();
                 favColor=new FilterTextBox(0);
                 favColor.Text=fc;
                 favColor.Size = new System.Drawing.Size(70,15);
                 favColor.Location = new System.Drawing.Point(posX+70,posY);
                 favColor.MaxLength=20;
                 sView.Controls.Add(favColor);
                 favColor.Show();
                 posY +=increment+10;
                 st10=new Label();
                 st10.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set19"].ToString();
                 st10.Size = new System.Drawing.Size(230,15);
                 st10.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st10);
                 st10.Show();
                 posY +=increment;
                 st11=new Label();
                 st11.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_flavor"].ToString();
                 st11.Size = new System.Drawing.Size(40,15);
                 st11.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st11);
                 st11.Show();
                 favIcecream=new FilterTextBox(0);
                 favIcecream.Text=fi;
                 favIcecream.MaxLength=20;
                 favIcecream.Size = new System.Drawing.Size(50,15);
                 favIcecream.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(favIcecream);
                 favIcecream.Show();
                 posY +=increment+10;
                 st12=new Label();
                 st12.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set20"].ToString();
                 st12.Size = new System.Drawing.Size(230,15);
                 st12.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st12);
                 st12.Show();
                 posY +=increment;
                 st13=new Label();
                 st13.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_name"].ToString();
                 st13.Size = new System.Drawing.Size(40,15);
                 st13.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st13);
                 st13.Show();
                 petsName=new FilterTextBox(0);
                 petsName.MaxLength=20;
                 petsName.Size = new System.Drawing.Size(60,15);
                 petsName.Location = new System.Drawing.Point(posX+70,posY);
                 petsName.Text=pn;
                 sView.Controls.Add(petsName);
                 petsName.Show();
                 posY +=increment+10;
                 st14=new Label();
                 st14.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set21"].ToString();
                 st14.Size = new System.Drawing.Size(230,15);
                 st14.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st14);
                 st14.Show();
                 posY +=increment;
                 st15=new Label();
                 st15.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_last4"].ToString();
                 st15.Size = new System.Drawing.Size(60,15);
                 st15.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st15);
                 st15.Show();
                 // MaxLength 4 together with validate_Click's minimum of 4 means exactly four
                 // characters are accepted.
                 ssn=new FilterTextBox(1);
                 ssn.MaxLength=4;
                 ssn.Size = new System.Drawing.Size(50,15);
                 ssn.Text=l4;
                 ssn.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(ssn);
                 ssn.Show();
                 posY +=increment+10;
                 st16=new Label();
                 st16.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set22"].ToString();
                 st16.Size = new System.Drawing.Size(230,15);
                 st16.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st16);
                 st16.Show();
                 posY +=increment;
                 st17=new Label();
                 st17.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_phone"].ToString();
                 st17.Size = new System.Drawing.Size(50,15);
                 st17.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st17);
                 st17.Show();
                 phone=new FilterTextBox(1);
                 // MaxLength 11 together with validate_Click's minimum of 10 means ten or eleven
                 // characters are accepted.
                 phone.MaxLength=11;
                 phone.Size = new System.Drawing.Size(70,15);
                 phone.Text=ph;
                 phone.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(phone);
                 phone.Show();
                 posY +=increment+10;
                 st18=new Label();
                 st18.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set27"].ToString();
                 st18.Size = new System.Drawing.Size(230,15);
                 st18.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st18);
                 st18.Show();
                 posY +=increment;
                 st19=new Label();
                 st19.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_name"].ToString();
                 st19.Size = new System.Drawing.Size(40,15);
                 st19.Location = new System.Drawing.Point(posX+10,posY+3);
                 sView.Controls.Add(st19);
                 st19.Show();
                 teacher=new FilterTextBox(0);
                 teacher.MaxLength=30;
                 teacher.Size = new System.Drawing.Size(120,15);
                 teacher.Text=tn;
                 teacher.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(teacher);
                 teacher.Show();
                 posY +=increment+10;
                 // On this page the forward button runs validate_Click, not next_Click, so the
                 // state only moves on once the checks pass; back goes to page 2 through
                 // prev_Click.
                 next=new Button();
                 next.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_next"].ToString();
                 next.Click+= new System.EventHandler(validate_Click);
                 next.Size = new System.Drawing.Size(60, 20);
                 next.BackColor=wpp.cApp.BackColor;
                 next.Location = new System.Drawing.Point(195,posY);
                 sView.Controls.Add(next);
                 next.Show();
                 prev=new Button();
                 prev.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_prev"].ToString();
                 prev.Click+= new System.EventHandler(prev_Click);
                 prev.Size = new System.Drawing.Size(60, 20);
                 prev.BackColor=wpp.cApp.BackColor;
                 prev.Location = new System.Drawing.Point(10,posY);
                 sView.Controls.Add(prev);
                 prev.Show();
              break;
              case 4:
                 // Two-column summary of the saved string fields, not the boxes. Each row has a
                 // resource caption at x 10 and the answer at x 80, and rows are 15 pixels apart.
                 wpp.cApp.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_confirm"].ToString();
                 st1=new Label();
                 increment=15;
                 posY=2;
                 posX=2;
                 st1.Size = new System.Drawing.Size(180,15);
                 st1.Location = new System.Drawing.Point(10,posY);
                 st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set23"].ToString();
                 sView.Controls.Add(st1);
                 st1.Show();
                 posY +=increment;
                 posX=10;
                 st2=new Label();
                 st2.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_firstlove"].ToString();
                 st2.Size = new System.Drawing.Size(60,15);
                 st2.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st2);
                 st2.Show();
                 st3=new Label();
                 st3.Text=ln;
                 st3.Size = new System.Drawing.Size(180,15);
                 st3.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st3);
                 st3.Show();
                 posY +=increment;
                 st4=new Label();
                 st4.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_rel"].ToString();
                 st4.Size = new System.Drawing.Size(60,15);
                 st4.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st4);
                 st4.Show();
                 st5=new Label();
                 st5.Text=fr;
                 st5.Size = new System.Drawing.Size(180,15);
                 st5.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st5);
                 st5.Show();
                 posY +=increment;
                 st6=new Label();
                 st6.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_fbf"].ToString();
                 st6.Size = new System.Drawing.Size(68,15);
                 st6.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st6);
                 st6.Show();
                 st7=new Label();
                 st7.Text=bn;
                 st7.Size = new System.Drawing.Size(180,15);
                 st7.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st7);
                 st7.Show();
                 posY +=increment;
                 st8=new Label();
                 st8.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_color"].ToString();
                 st8.Size = new System.Drawing.Size(60,15);
                 st8.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st8);
                 st8.Show();
                 st9=new Label();
                 st9.Text=fc;
                 st9.Size = new System.Drawing.Size(180,15);
                 st9.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st9);
                 st9.Show();
                 posY +=increment;
                 st10=new Label();
                 st10.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_flavor"].ToString();
                 st10.Size = new System.Drawing.Size(60,15);
                 st10.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st10);
                 st10.Show();
                 // The flavor answer label is stored in st9, replacing the reference to the color
                 // answer label. Both labels stay on the panel, because the first one was already
                 // added.
                 st9=new Label();
                 st9.Text=fi;
                 st9.Size = new System.Drawing.Size(180,15);
                 st9.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st9);
                 st9.Show();
                 posY +=increment;
                 st11=new Label();
                 st11.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_firstpet"].ToString();
                 st11.Size = new System.Drawing.Size(60,15);
                 st11.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st11);
                 st11.Show();
                 st12=new Label();
                 st12.Text=pn;
                 st12.Size = new System.Drawing.Size(180,15);
                 st12.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st12);
                 st12.Show();
                 posY +=increment;
                 st13=new Label();
                 st13.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_last4"].ToString();
                 st13.Size = new System.Drawing.Size(60,15);
                 st13.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st13);
                 st13.Show();
                 st14=new Label();
                 st14.Text=l4;
                 st14.Size = new System.Drawing.Size(180,15);
                 st14.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st14);
                 st14.Show();
                 posY +=increment;
                 st15=new Label();
                 st15.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_phone"].ToString();
                 st15.Size = new System.Drawing.Size(60,15);
                 st15.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st15);
                 st15.Show();
                 st16=new Label();
                 st16.Text=ph;
                 st16.Size = new System.Drawing.Size(180,15);
                 st16.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st16);
                 st16.Show();
                 posY +=increment;
                 st17=new Label();
                 st17.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_teacher"].ToString();
                 st17.Size = new System.Drawing.Size(60,15);
                 st17.Location = new System.Drawing.Point(posX,posY);
                 sView.Controls.Add(st17);
                 st17.Show();
                 st18=new Label();
                 st18.Text=tn;
                 st18.Size = new System.Drawing.Size(180,15);
                 st18.Location = new System.Drawing.Point(posX+70,posY);
                 sView.Controls.Add(st18);
                 st18.Show();
                 posY +=increment+10;
                 // Yes runs createCypher_Click. No uses prev_Click to return to page 3, whose
                 // boxes are filled again from the saved fields.
                 next=new Button();
                 next.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_yes"].ToString();
                 next.Click+= new System.EventHandler(createCypher_Click);
                 next.Size = new System.Drawing.Size(60, 20);
                 next.BackColor=wpp.cApp.BackColor;
                 next.Location = new System.Drawing.Point(195,posY);
                 sView.Controls.Add(next);
                 next.Show();
                 prev=new Button();
                 prev.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_no"].ToString();
                 prev.Click+= new System.EventHandler(prev_Click);
                 prev.Size = new System.Drawing.Size(60, 20);
                 prev.BackColor=wpp.cApp.BackColor;
                 prev.Location = new System.Drawing.Point(10,posY);
                 sView.Controls.Add(prev);
                 prev.Show();
              break;
              case 5:
                 // The Done button uses the same spot as addButton's forward button, (210,115),
                 // and is wired to complete_Click; five 15-pixel text rows follow at x 10.
                 wpp.cApp.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_congrats"].ToString();
                 next=new Button();
                 next.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_done"].ToString();
                 next.Click+= new System.EventHandler(complete_Click);
                 next.Size = new System.Drawing.Size(60, 20);
                 next.BackColor=wpp.cApp.BackColor;
                 next.Location = new System.Drawing.Point(210,115);
                 sView.Controls.Add(next);
                 next.Show();
                 st1=new Label();
                 increment=15;
                 posY=2;
                 posX=2;
                 st1.Size = new System.Drawing.Size(260,15);
                 st1.Location = new System.Drawing.Point(10,posY);
                 st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set24"].ToString();
                 sView.Controls.Add(st1);
                 st1.Show();
                 posY +=increment;
                 st2=new Label();
                 st2.Size = new System.Drawing.Size(260,15);
                 st2.Location = new System.Drawing.Point(10,posY);
                 st2.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set25"].ToString();
                 sView.Controls.Add(st2);
                 st2.Show();
                 posY +=increment;
                 st3=new Label();
                 st3.Size = new System.Drawing.Size(260,15);
                 st3.Location = new System.Drawing.Point(10,posY);
                 st3.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set26"].ToString();
                 sView.Controls.Add(st3);
                 st3.Show();
                 posY +=increment;
                 st4=new Label();
                 st4.Size = new System.Drawing.Size(260,15);
                 st4.Location = new System.Drawing.Point(10,posY);
                 st4.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set30"].ToString();
                 sView.Controls.Add(st4);
                 st4.Show();
                 posY +=increment;
                 st5=new Label();
                 st5.Size = new System.Drawing.Size(260,15);
                 st5.Location = new System.Drawing.Point(10,posY);
                 st5.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set31"].ToString();
                 sView.Controls.Add(st5);
                 st5.Show();
              break;
           }
           // Resuming layout and invalidating make the panel arrange and repaint the controls
           // added while layout was suspended.
           sView.ResumeLayout();
           sView.Invalidate();
        }
        /// <summary>
        /// Clears firstRun and refreshes the menu items on wpp.cApp, empties the saved answers,
        /// then returns the application to its home view.
        /// </summary>
        private void complete_Click(object sender, System.EventArgs e)
        {
           wpp.cApp.firstRun=0;
           wpp.cApp.setMenuItems();
		   resetFormData();
           wpp.cApp.home();
        }
        /// <summary>
        /// Forward handler for pages 0 to 2: moves initState up one and rebuilds. Focus then goes
        /// to the first answer box on page 3, the heading label on page 4, and otherwise to the
        /// forward button, or the back button if there is no forward button.
        /// </summary>
        private void next_Click(object sender, System.EventArgs e)
        {
           wpp.cApp.initState=wpp.cApp.initState+1;
           int m=wpp.cApp.initState;
           layout(m);

           if(m==3)
           {
              loveName.Focus();
              return;
           }
           if(m==4)
           {
              st1.Focus();
              return;
           }
           if(next!=null)
           {
              next.Focus();
              return;
           }
           if(prev!=null)
           {
              prev.Focus();
              return;
           }
          }

        /// <summary>
        /// Checks eight boxes for text after trimming; favIcecream is not among them, so it may be
        /// left empty. The first rule that fails shows its message in red in st1 and stops the
        /// method. Rules run in this order: empty boxes, ssn length, phone length.
        /// </summary>
        private void validate_Click(object sender, System.EventArgs e)
        {
           bool fail=false;
           if(loveName.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(favRel.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(favColor.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(bestFName.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(petsName.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(ssn.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(phone.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(teacher.Text.Trim().Equals(""))
           {
              fail=true;
           }
           if(fail==true)
           {
              st1.ForeColor=Color.Red;
              st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_errorAll"].ToString();
              st1.Focus();
              return;
           }
           // After each passing rule st1 goes back to the black heading text, so an earlier error
           // message disappears once its rule passes.
           st1.ForeColor=Color.Black;
           st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set14"].ToString();
           // The ssn and phone lengths are measured on the untrimmed text, unlike the empty checks
           // above.
           string t=ssn.Text;
           if(t.Length<4)
           {
              st1.ForeColor=Color.Red;
              st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_errorSsn"].ToString();
              st1.Focus();
              return;
           }
           st1.ForeColor=Color.Black;
           st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set14"].ToString();
           t=phone.Text;
           if(t.Length<10)
           {
              st1.ForeColor=Color.Red;
              st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_errorPhone"].ToString();
              st1.Focus();
              return;
           }
           st1.ForeColor=Color.Black;
           st1.Text=wpp.cApp.rsrc.Tables[0].Rows[0]["ID_set14"].ToString();
           // Every failure path has already returned, so this saves the answers and moves from
           // page 3 to page 4.
           if(fail==false)
           {
              saveFormData();
              wpp.cApp.initState=wpp.cApp.initState+1;
              layout(wpp.cApp.initState);
           }
        }
        /// <summary>
        /// Runs on page 4's Yes button; it reads only the saved string fields, which validate_Click
        /// filled.
        /// </summary>
        private void createCypher_Click(object sender, System.EventArgs e)
        {
           // Each answer appears twice, in two different orders, and the whole string is
           // lowercased. If the nine answers total 40 characters, mat is 80 characters long.
           string master=fc+ln+fr+bn+fi+pn+l4+ph+tn;
           string mat=master+bn+fr+fi+pn+l4+ph+tn+ln+fc;
           mat=mat.ToLower();
           char [] cs=mat.ToCharArray();
           // A missing profile list becomes a one-slot array; profileIndex must point at an
           // existing slot, which for this new array means 0.
           if(wpp.cApp.profiles==null)
           {
              wpp.cApp.profiles=new profile[1];
              wpp.cApp.profiles[0]=new profile();
           }
           // The checksum is reset, then each char code is added times a weight of 7531 plus 321
           // per position.
           wpp.cApp.profiles[wpp.cApp.profileIndex].checkSum=0;
           for(i=0;i<cs.Length;i++)
           {
              // Example: 'a' (97) at i 0 adds 7531*97 = 730507; the char at i 1 is weighted 7852.
              wpp.cApp.profiles[wpp.cApp.profileIndex].checkSum+=((7531+i*321)*cs[i]);
           }
           // altdata has the same length as mat. translateOne fills indexes below mat.Length/2 and
           // translateTwo fills the rest. For 80 chars that is 0-39 and 40-79; for 81 it is 0-39
           // and 40-80.
           char [] altdata=new char [mat.Length];
           altdata=translateOne(mat,0,mat.Length/2,altdata);
           altdata=translateTwo(mat,mat.Length/2,mat.Length,altdata);
           // forw reads altdata upward from the start and rev reads it downward from the end. When
           // rev reaches 0 it returns to the last index, so rev cycles over indexes Length-1 down
           // to 1.
           int forw=0,rev=(altdata.Length-1);
           // The result is always 128 chars long, whatever the length of the answers; the cursors
           // step through altdata once per output char.
           char [] placeholder=new char [128];
           int j=0;
           // The tests run in order. j 1 and 2 read forward; multiples of 3 or 4 read backward;
           // other multiples of 5 read forward; every remaining j reads backward through the later
           // tests or the final else. So forward reads happen only at 1, 2 and multiples of 5 that
           // are not multiples of 3 or 4 (5, 10, 25, 35, ...). With 80 chars, positions 0 to 5
           // take altdata 79, 0, 1, 78, 77, 2.
           for(j=0;j<128;j++)
           {
             if(j==1)
             {
               placeholder[j]=altdata[forw];
               forw++;
               if(forw>altdata.Length)forw=0;
             }
             else
             {
               if(j==2)
               {
                 placeholder[j]=altdata[forw];
                 forw++;
                 if(forw>altdata.Length)forw=0;
               }
               else
               {
                 if((j%3)==0)
                 {
                    placeholder[j]=altdata[rev];
                    rev--;
                    if(rev==0)rev=(altdata.Length-1);
                 }
                 else
                 {
                   if((j%4)==0)
                   {
                      placeholder[j]=altdata[rev];
                      rev--;
                      if(rev==0)rev=(altdata.Length-1);
                   }
                   else
                   {
                     if((j%5)==0)
                     {
                       placeholder[j]=altdata[forw];
                       forw++;
                       if(forw>altdata.Length)forw=0;
                     }
                     else
                     {
                       if((j%6)==0)
                       {
                         placeholder[j]=altdata[forw];
                         forw++;
                         if(forw>altdata.Length)forw=0;
                       }
                       else
                       {
                         if((j%7)==0)
                         {
                           placeholder[j]=altdata[rev];
                           rev--;
                           if(rev==0)rev=(altdata.Length-1);
                         }
                         else
                         {
                           if((j%8)==0)
                           {
                              placeholder[j]=altdata[rev];
                              rev--;
                              if(rev==0)rev=(altdata.Length-1);
                           }
                           else
                           {
                              if((j%9)==0)
                              {
                                placeholder[j]=altdata[forw];
                                forw++;
                                if(forw>altdata.Length)forw=0;
                              }
                              else
                              {
                                if((j%10)==0)
                                {
                                  placeholder[j]=altdata[forw];
                                  forw++;
                                  if(forw>altdata.Length)forw=0;
                                }
                                else
                                {
                                  placeholder[j]=altdata[rev];
                                  rev--;
                                  if(rev==0)rev=(altdata.Length-1);
                                }
                              }
                           }
                         }
                       }
                     }
                   }
                 }
               }
             }
           }
           // The 128-char array and the checksum go into the current profile; the answers stay in
           // the fields until complete_Click clears them.
           wpp.cApp.profiles[wpp.cApp.profileIndex].data=placeholder;
           // Moves from page 4 to page 5 and focuses the Done button that layout has just created.
           wpp.cApp.initState=wpp.cApp.initState+1;
           layout(wpp.cApp.initState);
           if(wpp.cApp.initState==5)
           {
             if(next!=null)
             {
               next.Focus();
             }
           }
        }
        /// <summary>
        /// Back handler wired on pages 1 to 4: moves initState down one and rebuilds. Focus goes to
        /// the first answer box when landing on page 3, and otherwise to the back button, or the
        /// forward button if there is no back button.
        /// </summary>
        private void prev_Click(object sender, System.EventArgs e)
        {
           wpp.cApp.initState=wpp.cApp.initState-1;
           layout(wpp.cApp.initState);
           if(wpp.cApp.initState==3)
           {
              loveName.Focus();
              return;
           }
           if(wpp.cApp.initState==4)
           {
              st1.Focus();
              return;
           }
           if(prev!=null)
           {
              prev.Focus();
              return;
           }
           if(next!=null)
           {
              next.Focus();
              return;
           }
        }
	 }
}
