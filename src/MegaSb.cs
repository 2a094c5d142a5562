/*
 * Fetches a form page, cuts temp.cookies down to its first cookie pair, takes the picture path and
 * its trailing key from the page, and loads the picture into temp.pic. The two-argument
 * constructor posts the seven subscriber digits, the text encoded in code page 1251, Key and
 * temp.SecretKey with the same cookies, so the parameterless one must run first.
 */
using System;

namespace SmsMobile
{
    public class MegaSb
    {
        public MegaSb()
        {
            Sender ss = new Sender();
            string siteTo=@"http://megafonsib.ru/sendsms/";
            string strSiteText = "";
            
            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                int i;
                string tempCookies = "";
               
                // Copies temp.cookies up to the first ';', so "a=1; b=2" leaves just "a=1".
                for (i = 0; temp.cookies[i].ToString() != ";"; )
                {
                    tempCookies += temp.cookies[i++];
                }
                temp.cookies = tempCookies;
                string picString = PicString(strSiteText);
                // The search text has no leading slash, so the root used here ends with one.
                picString = "http://megafonsib.ru/" + picString;
        
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }
        /// <summary>
        /// Appends everything after the last '=' to temp.SecretKey rather than replacing it, so
        /// SecretKey must be empty beforehand. A page without the picture gives an empty path, and
        /// the picture request then fails with its message.
        /// </summary>
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("antirobot/index.php");
            if (i < 0) return a;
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

        public MegaSb(string Key, string text)
        {
            string number1="";
            for (int i = 0; i < 3; i++)
                number1 += temp.number[i];
            string number2="";
            string siteTo = @"http://megafonsib.ru/sendsms/";
            // Characters 3 to 9 of temp.number are sent as tll, so temp.number needs at least ten
            // characters.
            for (int i = 3; i < 10; i++)
                number2 += temp.number[i];
            Sender ss = new Sender();
            string urlReferrer = @"http://megafonsib.ru/sendsms/";
            string strContentType = "application/x-www-form-urlencoded";
            
            // smscode carries the key taken from the picture path, and keystring carries the value
            // passed in as Key.
            string strFieldsForPost = "tll=" + number2 + "&txt=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&keystring=" + Key + "&send=%CE%F2%EF%F0%E0%E2%E8%F2%FC&smscode=" + temp.SecretKey;
                      
            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, urlReferrer, 1, 0, strContentType, 0);
        }
    }
}
