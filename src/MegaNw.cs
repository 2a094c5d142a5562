using System;

namespace SmsMobile
{
    /// <summary>
    /// МегаФон Северо-Запад: page and captcha load, then the (Key, text) post, which needs temp.cookies and
    /// temp.SecretKey from the first step.
    /// </summary>
    public class MegaNw
    {
        public MegaNw()
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.megafonnw.ru/sms/";
            string strSiteText = "";

            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                int i;
                string tempCookies = "";

                // Keeps only the first cookie, up to its ';'.
                for (i = 0; temp.cookies[i].ToString() != ";"; )
                {
                    tempCookies += temp.cookies[i++];
                }
                temp.cookies = tempCookies;
                string picString = PicString(strSiteText);
                picString = "http://www.megafonnw.ru" + picString;
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }
        /// <summary>
        /// Appends everything after the last '=' of the picture path to temp.SecretKey, which must
        /// be empty beforehand.
        /// </summary>
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("/sms/code.php?key=");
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

        public MegaNw(string Key, string text)
        {
            string siteTo = @"http://www.megafonnw.ru/sms/";
            Sender ss = new Sender();
            string strContentType = "application/x-www-form-urlencoded";

            string strFieldsForPost = "number=" + temp.number + "&text=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&keycode=" + Key + "&key=" + temp.SecretKey;

            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, siteTo, 0, 0, strContentType, 0);
        }
    }
}
