/*
 * Holds a shared static table of 1000 rows with two string columns each, plus a counter starting
 * at zero.
 */
using System.Web;
using System.Windows.Forms;
using System.Web.Mail;
using Microsoft.WindowsMobile; 
using Microsoft.WindowsMobile.Pim;

namespace SmsMobile
{
	/// <summary>
	/// Summary description for books.
	/// </summary>
	public struct books
	{
		public static string[,] list = new string[1000,2];
		public static int count = 0;
	}
}
