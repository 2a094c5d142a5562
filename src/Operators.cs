/*
 * Works out which operator gateway serves a phone number, decides whether a server certificate is
 * accepted, and checks for a newer program version. SearchOperator tries each range table from the
 * oper class in a fixed order through srch. It leaves the first matching tag in the shared
 * temp.oper, which other code reads later. Every step tests temp.oper for empty, so a value
 * already set before construction is kept and no search happens. Version fetches a page through
 * Sender.GetSite, turns it into a status in temp.update with Scan, and records the date and status
 * in update.ver.
 */
using System;
using System.Windows.Forms;

namespace SmsMobile
{
    /// <summary>
    /// The result is delivered only through the shared temp.oper; an instance holds no state of its
    /// own.
    /// </summary>
    public class SearchOperator
    {
        #region SearchOperator
        public SearchOperator()
        {
        }
         /// <summary>
         /// The order of the calls is the priority. If two tables cover the same number, the
         /// earlier one wins, so moving a line changes which gateway is chosen. When no table
         /// matches, temp.oper stays empty.
         /// </summary>
         public SearchOperator(string numbers)
        {
            string nomer = numbers;
            // srch returns "" on no match, which lets the next guard try its table; the first
            // non-empty result stops every later call.
            if (temp.oper == "") temp.oper = srch(oper.beeonline, nomer, "Beeline");
            if (temp.oper == "") temp.oper = srch(oper.megacentr, nomer, "MegaCentr");
            if (temp.oper == "") temp.oper = srch(oper.megacentr1, nomer, "MegaCentr1");
            if (temp.oper == "") temp.oper = srch(oper.mts, nomer, "Mts");
            if (temp.oper == "") temp.oper = srch(oper.meganw, nomer, "MegaNw");
            if (temp.oper == "") temp.oper = srch(oper.megapv, nomer, "MegaPv");
            if (temp.oper == "") temp.oper = srch(oper.tele2, nomer, "Tele2");
            if (temp.oper == "") temp.oper = srch(oper.utel, nomer, "Utel");
            if (temp.oper == "") temp.oper = srch(oper.megadv, nomer, "MegaDv");
            if (temp.oper == "") temp.oper = srch(oper.bwc, nomer, "BWC");
            if (temp.oper == "") temp.oper = srch(oper.megasz, nomer, "MegaSz");
            if (temp.oper == "") temp.oper = srch(oper.smartsorn, nomer, "SmartsOrn");
            if (temp.oper == "") temp.oper = srch(oper.smartsvol, nomer, "SmartsVol");
            if (temp.oper == "") temp.oper = srch(oper.megasb, nomer, "MegaSb");
            if (temp.oper == "") temp.oper = srch(oper.megaur, nomer, "MegaUr");
            if (temp.oper == "") temp.oper = srch(oper.megask, nomer, "MegaSk");
            if (temp.oper == "") temp.oper = srch(oper.aquafon, nomer, "AquaFon");
            if (temp.oper == "") temp.oper = srch(oper.beeuk, nomer, "BeeUk");
            if (temp.oper == "") temp.oper = srch(oper.tatin, nomer, "Tatin");
            if (temp.oper == "") temp.oper = srch(oper.megamsk, nomer, "MegaMsk");
            if (temp.oper == "") temp.oper = srch(oper.smartsyar, nomer, "Yargsm");
            if (temp.oper == "") temp.oper = srch(oper.mtsuk, nomer, "MtsUk");
            if (temp.oper == "") temp.oper = srch(oper.smartssam, nomer, "SmartsSamara");
            if (temp.oper == "") temp.oper = srch(oper.smartsiv, nomer, "SmartsIv");
            if (temp.oper == "") temp.oper = srch(oper.smartspn, nomer, "SmartsPn");
            if (temp.oper == "") temp.oper = srch(oper.etc, nomer, "Etc");
            if (temp.oper == "") temp.oper = srch(oper.ulgsm, nomer, "UlGsm");
            if (temp.oper == "") temp.oper = srch(oper.ycc, nomer, "Ycc");
            if (temp.oper == "") temp.oper = srch(oper.ncc, nomer, "Ncc");
            if (temp.oper == "") temp.oper = srch(oper.tsmarts, nomer, "Tsmarts");
            if (temp.oper == "") temp.oper = srch(oper.sotel, nomer, "Sotel");
            if (temp.oper == "") temp.oper = srch(oper.skySSB, nomer, "SkySsb");
            if (temp.oper == "") temp.oper = srch(oper.dalsv, nomer, "DalSv");
            if (temp.oper == "") temp.oper = srch(oper.skyMsk, nomer, "SkyMsk");
            if (temp.oper == "") temp.oper = srch(oper.dalsvM, nomer, "DalSvM");
            if (temp.oper == "") temp.oper = srch(oper.velcom, nomer, "Velcom");
            if (temp.oper == "") temp.oper = srch(oper.mtsbel, nomer, "MtsBel");
            #endregion
        }
        /// <summary>
        /// Reads ss as entries "prefix|low-high," and every entry, including the last, must end
        /// with a comma. For n0 "9031234567" and entry "903|1000000-1999999,", "903" matches and
        /// "1234567" lies within the range, so op is returned. A number shorter than prefix plus
        /// low bound is not compared. Non-digit slices make Convert.ToInt32 throw.
        /// </summary>
        private string srch(string ss, string n0, string op)
        {
            // Each pass of the outer loop consumes exactly one whole entry. If a separator is
            // missing, an inner loop indexes past the end of ss and throws.
            int i = 0;
            while (i < ss.Length)
            {
                #region с начала номера
                string def = "";
                string no1 = "";
                string no2 = "";
                // def collects the prefix up to the bar; the i++ after each inner loop skips the
                // separator itself so the next field starts clean.
                while (ss[i].ToString() != "|")
                {
                    def = def + ss[i++];
                }i++;
                while (ss[i].ToString() != "-")
                {
                    no1 = no1 + ss[i++];
                }i++;
                while (ss[i].ToString() != ",")
                {
                    no2 = no2 + ss[i++];
                }i++;
                // With a number shorter than the entry needs the entries are still parsed but never
                // compared, so the result is "".
                if (n0.Length >= def.Length + no1.Length)
                {
                    string n00 = "";
                    // n00 is the first def.Length characters of the number and nf the next
                    // no1.Length characters, so the range is compared at the width of the low
                    // bound. For entry 903|1000000-1999999 that is characters 3 to 9.
                    for (int j = 0; j < def.Length; j++) n00 = n00 + n0[j];
                    string nf = "";
                    for (int j = 0; j < no1.Length; j++) nf = nf + n0[def.Length + j];
                    // Both bounds are inclusive. Digits beyond the low-bound width are ignored,
                    // and a bound above Int32.MaxValue makes Convert.ToInt32 throw
                    // OverflowException.
                    if ((def == n00) && (Convert.ToInt32(no1) <= Convert.ToInt32(nf)) && (Convert.ToInt32(nf) <= Convert.ToInt32(no2))) return op;
                    #endregion
                }
            }
            return "";
        }
    }

    /// <summary>
    /// Installed as the process-wide certificate policy by the Sender methods whenever their https
    /// argument is 1.
    /// </summary>
    public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy
    {
        #region TrustAllCertificatePolicy
        public TrustAllCertificatePolicy()
        {
        }
        public bool CheckValidationResult(System.Net.ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Net.WebRequest req, int problem)
        {
            // problem is 0 only when the certificate check reported no error, so any reported
            // problem rejects the connection.
            return problem == 0;
        }
        #endregion
    }
   
    /// <summary>
    /// Checks online only while temp.update is 0. Scan gives 0 when the page has no "Last:", 1 when
    /// the version differs and 3 when it matches. A status of 3 is written to update.ver as 1.
    /// </summary>
    public class Version
    {
        #region Проверка обновления
        public Version()
        {
            Sender send = new Sender();
            string url = "http://updates.example/version.html";
            string cook = "";
            string SiteText = "";
            // Only status 0 triggers a fetch; any other value already in temp.update skips the
            // network and is just written to the file again.
            if (temp.update == 0)
            {
                send.GetSite(url, ref cook, ref SiteText, 0);
                temp.update = Scan(SiteText);
            }
            // Scan never returns 2, so this message shows only when temp.update already holds 2 on
            // entry.
            if (temp.update == 2) MessageBox.Show("Ваша версия сильно устарела, требуется обновление...");
            try
            {
                // FileMode.Create truncates any existing update.ver, so it holds one line:
                // day.month.year without zero padding, a space, then the status.
                System.IO.FileStream fs = new System.IO.FileStream("update.ver", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                System.IO.StreamWriter outpt = new System.IO.StreamWriter(fs);
                DateTime time = new DateTime();
                time = DateTime.Now;
                string date = time.Day.ToString() + "." + time.Month.ToString() + "." + time.Year.ToString();
                if (temp.update != 3)
                    outpt.WriteLine(date + " " + temp.update.ToString());
                else outpt.WriteLine(date + " " + "1");
                // Any I/O failure falls into the empty catch, so the file can be left unwritten
                // with no message.
                outpt.Close(); fs.Close();
            }
            catch { }
        }
        public int Scan(string SiteText)
        {
            if (SiteText.Contains("Last:"))
            {
                int i = 0;
                string text = "";
                // Adding 5 skips the characters of "Last:", so text runs from just after the colon
                // up to the next double quote. With no quote after it, the loop reads past the end
                // and throws.
                i = SiteText.LastIndexOf("Last:") + 5;
                while (SiteText[i].ToString() != "\"") text = text + SiteText[i++];
                // Any difference from temp.ver, including stray spaces, counts as a newer version
                // and returns 1.
                if (temp.ver != text) MessageBox.Show("Доступна обновленная версия: " + text); else return 3;
                return 1;
            }
            return 0;
        }
        #endregion
    }
}
