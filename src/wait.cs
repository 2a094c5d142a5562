/*
 * Shows a loading screen and, when the form is activated, does the slow work itself before
 * closing. On a first activation with temp.update at 0 and the static counter r at 0, it
 * constructs a Version object; if temp.update is 3 afterwards, it switches it to 1 and runs the
 * handler again. Otherwise it compares temp.oper with a list of class names, constructs the class
 * of the same name, sets temp.rez to 2 and closes. The static field i blocks re-entry while a
 * construction is under way.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using System.Web.Mail;
using Microsoft.WindowsMobile; 
using Microsoft.WindowsMobile.Status; 
using Microsoft.WindowsCE.Forms;



namespace SmsMobile
{
	/// <summary>
	/// Waiting screen shown while loading.
	/// </summary>
	public class wait : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public wait()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Static, so it outlives each form instance; it is 1 while a Version or named-class
		/// construction is running and is reset to 0 afterwards, so a nested activation during that
		/// work skips the dispatch.
		/// </summary>
		public static int i = 0;
		/// <summary>
		/// Counts passes through the first-load branch; once it is nonzero, every later activation
		/// takes the dispatch branch even while temp.update is 0.
		/// </summary>
		public static int r = 0;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 54);
			this.label1.Text = "Ожидайте... \r\nИдет загрузка ...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 71);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(240, 141);
			this.label2.Text = "Примерное время ожидания 20-60 секунд. \r\n\r\nЕсли у Вас прошло больше времени Вам " +
				"необходимо перезапустить программу.\r\n\r\nПредварительно проверив доступность соеди" +
				"нения с интернетом.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// wait
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "wait";
			this.Text = "Загрузка";
			this.Activated += new System.EventHandler(this.wait_Activated);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// All loading work runs on the UI thread inside the Activated event, so the form is
		/// refreshed before each blocking constructor call to paint its labels first.
		/// </summary>
		private void wait_Activated(object sender, System.EventArgs e)
		{
			// Dispatch branch: taken once temp.update is nonzero or a first-load pass has already
			// run.
			if(temp.update!=0 || r!=0)
			{
				// A nonzero i means a construction is still running in an outer call, so this call
				// only reaches the Close at the end.
				if(i==0)
				{
					// These are separate if statements, not else-if, so each compares temp.oper as
					// it stands after any earlier branch; the object built stays in a local and is
					// dropped, so only its construction has any effect here.
					if(temp.oper=="Beeline")
					{
						i++;
						this.Refresh();
						Beeline p = new Beeline();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MegaCentr")
					{
						i++;
						this.Refresh();
						MegaCentr p = new MegaCentr();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MegaCentr1")
					{
						i++;
						this.Refresh();
						MegaCentr1 p = new MegaCentr1();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Mts")
					{
						i++;
						this.Refresh();
						Mts p = new Mts();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="MegaNw")
					{
						i++;
						this.Refresh();
						MegaNw p = new MegaNw();
						temp.rez=2;
						this.Close();
					}
					
					if(temp.oper=="MegaPv")
					{
						i++;
						this.Refresh();
						MegaPv p = new MegaPv();
						temp.rez=2;
						this.Close();
					}
					
					if(temp.oper=="Tele2")
					{
						i++;
						this.Refresh();
						Tele2 p = new Tele2();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="Utel")
					{
						i++;
						this.Refresh();
						Utel p = new Utel();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="MegaDv")
					{
						i++;
						this.Refresh();
						MegaDv p = new MegaDv();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="BWC")
					{
						i++;
						this.Refresh();
						BWC p = new BWC();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="MegaSz")
					{
						i++;
						this.Refresh();
						MegaSz p = new MegaSz();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="SmartsOrn")
					{
						i++;
						this.Refresh();
						SmartsOrn p = new SmartsOrn();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="SmartsVol")
					{
						i++;
						this.Refresh();
						SmartsVol p = new SmartsVol();
						temp.rez=2;
						this.Close();
					}

					if(temp.oper=="MegaSb")
					{
						i++;
						this.Refresh();
						MegaSb p = new MegaSb();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MegaUr")
					{
						i++;
						this.Refresh();
						MegaUr p = new MegaUr();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MegaSk")
					{
						i++;
						this.Refresh();
						MegaSk p = new MegaSk();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="AquaFon")
					{
						i++;
						this.Refresh();
						AquaFon p = new AquaFon();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="BeeUk")
					{
						i++;
						this.Refresh();
						BeeUk p = new BeeUk();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MegaMsk")
					{
						i++;
						this.Refresh();
						MegaMsk p = new MegaMsk();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Yargsm")
					{
						i++;
						this.Refresh();
						Yargsm p = new Yargsm();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MtsUk")
					{
						i++;
						this.Refresh();
						MtsUk p = new MtsUk();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="SmartsPn")
					{
						i++;
						this.Refresh();
						SmartsPn p = new SmartsPn();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Etc")
					{
						i++;
						this.Refresh();
						Etc p = new Etc();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Ycc")
					{
						i++;
						this.Refresh();
						Ycc p = new Ycc();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Ncc")
					{
						i++;
						this.Refresh();
						Ncc p = new Ncc();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Sotel")
					{
						i++;
						this.Refresh();
						Sotel p = new Sotel();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="SkySsb")
					{
						i++;
						this.Refresh();
						SkySsb p = new SkySsb();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="DalSv")
					{
						i++;
						this.Refresh();
						DalSv p = new DalSv();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="SkyMsk")
					{
						i++;
						this.Refresh();
						SkyMsk p = new SkyMsk();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="DalSvM")
					{
						i++;
						this.Refresh();
						DalSvM p = new DalSvM();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="Velcom")
					{
						i++;
						this.Refresh();
						Velcom p = new Velcom();
						temp.rez=2;
						this.Close();
					}
					if(temp.oper=="MtsBel")
					{
						i++;
						this.Refresh();
						MtsBel p = new MtsBel();
						temp.rez=2;
						this.Close();
					}
					// Reached whether or not a name matched; resetting i lets a later activation
					// dispatch again, and an unknown temp.oper just closes the form with temp.rez
					// unchanged.
					i=0;this.Close();
				}
			}
			else
			{
				// First-load branch, taken only when temp.update is 0 and r is 0.
				this.Refresh();
				// Incremented before constructing Version so that any nested activation takes the
				// dispatch branch instead of entering here again.
				r++;
				// Held at 1 while Version is constructed, so that nested activation also skips the
				// dispatch.
				i=1;
				Version b = new Version();
				i=0;

				// Example: update is 0 on entry and 3 after Version; it becomes 1 and the handler
				// runs again, now taking the dispatch branch because update is nonzero and i is
				// back to 0.
				if (temp.update == 3)
				{
					temp.update = 1;
					this.wait_Activated(sender, e);
				}
			}
			// Closes on every path, including after the recursive call returns.
			this.Close();
		}
	}
}
