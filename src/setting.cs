/*
 * Keeps three static settings shared across the program: two integers starting at zero and a
 * string starting empty.
 */
using System.Web;
using System.Windows.Forms;
using System.Web.Mail;
using Microsoft.WindowsMobile; 
using Microsoft.WindowsMobile.Pim;

namespace SmsMobile
{
	/// <summary>
	/// Summary description for setting.
	/// </summary>
	public struct setting
	{
		public static int outlook=0;
		public static int signature=0;
		public static string ps="";
	}
}
