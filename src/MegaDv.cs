using System;

namespace SmsMobile
{
    /// <summary>
    /// МегаФон Дальний Восток: page and captcha load, then the (Key, text) post, which needs temp.cookies and
    /// temp.SecretKey from the first step.
    /// </summary>
    public class MegaDv
    {
        public MegaDv()
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.megafondv.ru/sms/";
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
                picString = "http://www.megafondv.ru" + picString;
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
            int i = SiteText.LastIndexOf("/sms/image.php?id=");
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

        public MegaDv(string Key, string text)
        {
            string siteTo = @"http://www.megafondv.ru/sms/";
            Sender ss = new Sender();
            string strContentType = "application/x-www-form-urlencoded";

            string strFieldsForPost = "phone=" + temp.number + "&txt=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&keystring=" + Key + "&smscode=" + temp.SecretKey;

            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, siteTo, 0, 0, strContentType, 0);
        }
    }
}
