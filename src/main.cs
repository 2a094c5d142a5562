/*
 * Drives a two-press send from one menu item, with its state kept in the static temp class and in
 * the kod flag. The first press resolves the operator and resets the shared keys. For the
 * operators that need no picture it then posts at once. For the others it shows the wait dialog,
 * and when temp.rez is 2 it displays temp.pic and sets kod. The second press builds the operator's
 * class by name from temp.oper and passes it the typed code and the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmsMobile
{
	/// <summary>
	/// Main screen: number, text, the operator's picture and the code read off it.
	/// </summary>
	public class main : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// 1 while the picture is shown and the next send posts the code read off it.
		/// </summary>
		private int kod = 0;

		public main()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Отправить";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(0, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 18);
			this.label1.Text = "Номер:";
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.textBox1.Location = new System.Drawing.Point(0, 22);
			this.textBox1.Name = "textBox1";
			this.textBox1.TabIndex = 0;
			this.textBox1.Size = new System.Drawing.Size(240, 21);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(0, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(240, 18);
			this.label2.Text = "Текст:";
			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.textBox2.Location = new System.Drawing.Point(0, 66);
			this.textBox2.MaxLength = 140;
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.TabIndex = 1;
			this.textBox2.Size = new System.Drawing.Size(240, 60);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(0, 130);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(240, 60);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(0, 194);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(240, 18);
			this.label3.Text = "Код с картинки:";
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.textBox3.Location = new System.Drawing.Point(0, 212);
			this.textBox3.Name = "textBox3";
			this.textBox3.TabIndex = 2;
			this.textBox3.Size = new System.Drawing.Size(240, 21);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(0, 238);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(240, 30);
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "main";
			this.Text = "SmsMobile";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// First send: finds the operator, then posts at once or loads its picture through wait.
		/// Second send, with the picture shown: posts the code through the operator's class.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			if (kod == 0)
			{
				temp.number = textBox1.Text;
				// Cleared first so that an operator left from the previous send can't carry over
				// to a number that SearchOperator doesn't match.
				temp.oper = "";
				SearchOperator s = new SearchOperator(temp.number);
				if (temp.oper == "")
				{
					label4.Text = "Оператор не найден";
					return;
				}
				temp.cookies = "";
				// The PicString methods append to temp.SecretKey, so it has to start empty, or the
				// old key would be put in front of the new one.
				temp.SecretKey = "";
				temp.SecretKey2 = "";
				temp.SecretKey4 = "";
				temp.rez = 0;
				temp.maxLen = textBox2.MaxLength;
				wait.i = 0;
				if (temp.oper == "Tatin") { Tatincom p = new Tatincom("", textBox2.Text); }
				else if (temp.oper == "SmartsSamara") { SmartsSam p = new SmartsSam(textBox2.Text); }
				else if (temp.oper == "SmartsIv") { SmartsIv p = new SmartsIv(textBox2.Text); }
				else if (temp.oper == "UlGsm") { UlGsm p = new UlGsm("", textBox2.Text); }
				else if (temp.oper == "Tsmarts") { Tsmarts p = new Tsmarts(textBox2.Text); }
				else
				{
					wait w = new wait();
					w.ShowDialog();
					if (temp.rez == 2)
					{
						pictureBox1.Image = temp.pic;
						textBox3.Text = "";
						kod = 1;
						label4.Text = "Введите код с картинки и нажмите «Отправить»";
					}
					else label4.Text = "Картинка не загружена";
					// Returns here so the prompt stays on screen instead of being replaced by the
					// sent/not-sent text below.
					return;
				}
			}
			else
			{
				kod = 0;
				pictureBox1.Image = null;
				// wait dispatches to the class named as temp.oper; the post is its (Key, text) constructor.
				Activator.CreateInstance(Type.GetType("SmsMobile." + temp.oper), textBox3.Text, textBox2.Text);
			}
			// Only 1 counts as sent, so the 2 left by the picture step also shows as not sent if
			// the post doesn't change it.
			if (temp.rez == 1) label4.Text = "Сообщение отправлено";
			else label4.Text = "Сообщение не отправлено";
		}
	}
}
