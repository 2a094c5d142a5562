/*
 * Holds static fields shared across the program; the wait form reads oper and update from here and
 * writes rez.
 */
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
	/// Summary description for temp.
	/// </summary>
	public struct temp
	{
		public static System.Drawing.Bitmap pic;
		public static string number = "";
		public static string oper = "";
		public static string cookies = "";
		public static string SecretKey = "";
		public static string SecretKey2 = "";
		public static string SecretKey3 = "";
		public static string SecretKey4 = "";
		public static int    maxLen = 0;
		/// <summary>
		/// Set to 2 by the wait form after it constructs the class named by oper.
		/// </summary>
		public static int    rez = 0;
		public static string ver = "v0.2.0208";
		/// <summary>
		/// The wait form runs its first-load pass only while this is 0 and its own counter is 0; it
		/// changes 3 into 1 itself.
		/// </summary>
		public static int    update = 0;
		public static int rez1 = 0;
		public static string captch = "";
	}
}
