/*
 * Loads a form page addressed with "7" plus temp.number, takes the picture path and the file name
 * inside it, and loads the picture into temp.pic. The two-argument constructor posts the number,
 * Key, that file name as uname, and the text.
 */
using System;

namespace SmsMobile
{
    public class Yargsm
    {
        public Yargsm()
        {
            Sender ss = new Sender();
            string siteTo = @"http://yargsm.ru/go/pages/services/online/sendsms/index.html?phone=7"+temp.number;
            string strSiteText = "";

            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                string picString = PicString(strSiteText);
                picString = "http://yargsm.ru" + picString;

                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("/images/numbers/");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];

            }
            // Index 16 is the first character after "/images/numbers/". For
            // "/images/numbers/abc.gif" this appends "abc" to temp.SecretKey.
            i = 16;
            while (a[i].ToString() != ".")
            {
                temp.SecretKey += a[i++];
            }
            return a;
        }

        public Yargsm(string Key, string text)
        {
            string siteTo = @"http://yargsm.ru/go/pages/services/online/sendsms/index.html";
            Sender ss = new Sender();
            string strContentType = "application/x-www-form-urlencoded";
            // count is 155 minus the character count, so a 55-character text sends 100.
            string strFieldsForPost = "col=155&phone=7" + temp.number + "&code=" + Key + "&uname=" + temp.SecretKey + "&message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) +
                "&count=" + (155 - text.Length) + "&acttime=60&Submit=%CE%F2%EF%F0%E0%E2%E8%F2%FC";
                      
            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, siteTo, 0, 0, strContentType, 0);
            
        }
    }
}
