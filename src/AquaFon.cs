/*
 * Talks to an SMS web form in two steps through the shared temp fields. The parameterless
 * constructor loads the form page, rebuilds temp.cookies around the first cookie pair GetSite left
 * there, and loads the captcha picture into temp.pic. The two-argument constructor then posts the
 * number, the text and Key with those cookies, so it has to run after the first.
 */
using System;

namespace SmsMobile
{
    public class AquaFon
    {
        public AquaFon()
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.aquafon.com/sms/";
            string strSiteText = "";
            // Set before the page request so the request goes out with these values; they are
            // rebuilt below once the page has been read.
            temp.cookies = "aquafon_user=SESSION_ID_PLACEHOLDER; __utmz=207823874.1247505514.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none); __utma=207823874.3565238720670692400.1247505514.1247505514.1247505514.1; __utmc=207823874; __utmb=207823874.1.10.1247505514";
            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                int i;
                string tempCookies = "";

                // Copies temp.cookies up to its first ';'. For "a=1; b=2" that gives "a=1", which
                // is then placed between the fixed values.
                for (i = 0; temp.cookies[i].ToString() != ";"; )
                {
                    tempCookies += temp.cookies[i++];
                }
                temp.cookies = "aquafon_user=SESSION_ID_PLACEHOLDER; __utmz=207823874.1247505514.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none); " + tempCookies + "; __utma=207823874.3565238720670692400.1247505514.1247505514.1247505514.1; __utmc=207823874; __utmb=207823874.2.10.1247505514";
                string picString = PicString(strSiteText);
                picString = "http://www.aquafon.com" + picString;
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }
        /// <summary>
        /// Returns the page text from the last "/_captcha/" up to the next double quote. For
        /// src="/_captcha/k.png" it gives "/_captcha/k.png", which the caller prefixes with the
        /// site root.
        /// </summary>
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("/_captcha/");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];

            }
            return a;
        }

        public AquaFon(string Key, string text)
        {
            string siteTo = @"http://www.aquafon.com/sms/";
            Sender ss = new Sender();
            string urlReferrer = @"http://www.aquafon.com/sms/";
            string number = "";
            // Drops the first five characters of temp.number, so a 12-character number leaves its
            // last seven.
            for (int i = 5; i < temp.number.Length; i++)
                number += temp.number[i];
            string strContentType = "application/x-www-form-urlencoded";

            string strFieldsForPost = @"code=99544&__form_msg_state=process&number=" + number + "&message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8) + "&captcha=" + Key + "&sendMsg=";

            // 65001 is the UTF-8 code page, which matches the encoding used for the text.
            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 65001, urlReferrer, 0, 0, strContentType, 0);

        }
    }
}
