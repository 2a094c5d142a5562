/*
 * Holds a lowercase Cyrillic-to-Latin lookup as two parallel static arrays.
 */
using System.Web;
using System.Windows.Forms;
using System.Web.Mail;
using Microsoft.WindowsMobile; 
using Microsoft.WindowsMobile.Pim;

namespace SmsMobile
{
	/// <summary>
	/// Summary description for alf.
	/// </summary>
	public struct alf
	{
		public static string[] alfRu = {"а", "б", "в", "г", "д","е","ё","ж","з","и","й","к","л","м","н","о","п","р","с","т","у","ф","х","ц","ч","ш","щ","ь","ъ","ы","э","ю","я"};
		/// <summary>
		/// Same index as alfRu, 33 entries; soft sign gives an apostrophe, hard sign an empty
		/// string.
		/// </summary>
		public static string[] alfRuTr ={"a", "b", "v", "g", "d","e","e","j","z","i","i","k","l","m","n","o","p","r","s","t","u","f","h","c","4","w","w","'","","y","e","yu","ya"};

	}
}
