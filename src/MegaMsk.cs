/*
 * Reads a form page, takes from it the picture path and the key after that path's last '=', and
 * loads the picture into temp.pic with emptied cookies. The two-argument constructor splits
 * temp.number into a three-digit part and a seven-digit part, then posts them with the text, Key,
 * temp.SecretKey and the current date and time. It relies on temp.SecretKey being filled by the
 * first constructor. Because PicString appends to that field, it must be empty beforehand.
 */
using System;

namespace SmsMobile
{
    public class MegaMsk
    {
        public MegaMsk()
        {
            Sender ss = new Sender();
            string siteTo = @"http://sms.megafonmoscow.ru";
            string strSiteText = "";

            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                // Cookies are emptied here, so the picture request and the later post go out
                // without the ones GetSite returned.
                temp.cookies = "";
                string picString = PicString(strSiteText);
                picString = "http://sms.megafonmoscow.ru" + picString;

                temp.pic = ss.GetPicture(picString, temp.cookies, 1, 0);
            }
        }
        /// <summary>
        /// Collects the text from the last "/image.phtml?" up to the next double quote, then
        /// appends whatever follows the path's last '=' to temp.SecretKey. For "/image.phtml?id=42"
        /// it returns the whole path and adds "42".
        /// </summary>
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("/image.phtml?");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];

            }
            i = a.LastIndexOf("=") + 1;
            for (int j = i; j < a.Length; j++)
            {
                temp.SecretKey += a[j];
            }
            return a;
        }

        public MegaMsk(string Key, string text)
        {
            // Digits 0 to 2 become the prefix and digits 3 to 9 the subscriber part, so
            // temp.number needs at least ten characters.
            string number1 = "" + temp.number[0] + temp.number[1] + temp.number[2];
            string number2 = "";
            string siteTo = @"http://sms.megafonmoscow.ru";
            DateTime now;
            // DateTime.Now is read once, so the day, hour, minute and year fields all come from
            // the same moment.
            now = DateTime.Now; for (int i = 3; i < 10; i++)
                number2 += temp.number[i];
            Sender ss = new Sender();
            string age = Guid.NewGuid().ToString().Replace("-", "");
            string boundary = "";
            for (int i = 0; i < 12; i++) boundary += age[i];
            boundary = "----------------------------" + boundary;
            string Url = "http://sms.megafonmoscow.ru/sms.action";
            string[] list =
            {
                boundary,
                "Content-Disposition: form-data; name=\"send_year\"",
                "",
                now.Year.ToString(),
                boundary,
                "Content-Disposition: form-data; name=\"send_minute\"",
                "",
                now.Minute.ToString(),
                boundary,
                "Content-Disposition: form-data; name=\"send_hour\"",
                "",
                now.Hour.ToString(),
                boundary,
                "Content-Disposition: form-data; name=\"send_month\"",
                "12",
                boundary,
                "Content-Disposition: form-data; name=\"send_day\"",
                "",
                now.Day.ToString(),
                boundary,
                "Content-Disposition: form-data; name=\"go\"",
                "",
                "Отправить сейчас                        ",
                boundary,
                "Content-Disposition: form-data; name=\"messlen\"",
                "",
                (150-text.Length).ToString(),
                boundary,
                "Content-Disposition: form-data; name=\"addr\"",
                "",
                number2,
                boundary,
                "Content-Disposition: form-data; name=\"prefix\"",
                "",
                "7"+number1,
                boundary,
                "Content-Disposition: form-data; name=\"codevalue\"",
                "",
                Key,
                boundary,
                "Content-Disposition: form-data; name=\"lang\"",
                "",
                "rus                      ",
                boundary,
                "Content-Disposition: form-data; name=\"charcheck\"",
                "",
                "йцукен",
                boundary,
                "Content-Disposition: form-data; name=\"codekey\"",
                "",
                temp.SecretKey,
                boundary+"--"
            };
            // messlen is 150 minus the character count, so a 30-character text gives 120. The
            // prefix gets a leading 7, Key goes in codevalue and the stored key goes in codekey.
            string strFieldsForPost = "codekey="+temp.SecretKey+"&charcheck=йцукен&lang=rus                      &codevalue="+Key+"&prefix=7"+number1+"&addr="+number2+"&message="+System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8)+"&messlen="+(150-text.Length)+"&go=Отправить сейчас                        &send_day="+now.Day.ToString()+"&send_month=12&send_hour="+
                                            now.Hour.ToString()+"&send_minute="+now.Minute.ToString()+"&send_year="+now.Year.ToString();
            string urlReferrer = siteTo;
            string strContentType = "application/x-www-form-urlencoded";

            // Posts to the action address while naming the page itself as referrer. 65001 is the
            // UTF-8 code page used for the text.
            ss.PostToSite(Url, strFieldsForPost, temp.cookies, 65001, urlReferrer, 0, 0, strContentType, 0);

        }
    }
} 
