/*
 * Loads a form page and keeps the first cookie pair plus fixed tracking values. It then loads the
 * picture whose path starts at the last "svg-images/" into temp.pic. The two-argument constructor
 * posts all of temp.number, the text in UTF-8 and Key with those cookies.
 */
using System;

namespace SmsMobile
{
    public class MegaSk
    {
        public MegaSk()
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.megafonkavkaz.ru/sms";
            string strSiteText = "";
            
            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                int i;
                string tempCookies = "";
              
                // Copies temp.cookies up to its first ';', so "a=1; b=2" becomes "a=1".
                for (i = 0; temp.cookies[i].ToString() != ";"; )
                {
                    tempCookies += temp.cookies[i++];
                }
                temp.cookies = tempCookies + "; __utmz=38594239.1245056121.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none); __utma=38594239.3384853893221264000.1245056121.1245056121.1245056121.1";
                string picString = PicString(strSiteText);
                picString = "http://www.megafonkavkaz.ru/" + picString;
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }
        /// <summary>
        /// Returns the page text from the last "svg-images/" up to the next double quote. It stores
        /// nothing in temp.SecretKey.
        /// </summary>
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("svg-images/");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];
                       
            }         
            return a;
        }

        public MegaSk(string Key, string text)
        {
            string siteTo=@"http://www.megafonkavkaz.ru/sms";
            Sender ss = new Sender();
            string urlReferrer = @"http://www.megafonkavkaz.ru/sms";
            string strContentType = "application/x-www-form-urlencoded";
            
            // The whole number goes unsplit, the schedule fields are left empty, and Key travels
            // as passwd.
            string strFieldsForPost =  "phone_number=" + temp.number + "&msg=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8) +
                "&sender=&day=&month=&hours=&" +
                    "minutes=&passwd=" + Key;
                      
            // 65001 is the UTF-8 code page, which matches the encoding of the text.
            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 65001, urlReferrer, 1, 0, strContentType, 0);
            
        }
    }
}
