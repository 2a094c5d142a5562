/*
 * Loads a form page and empties temp.cookies. It takes from the page both the picture path and a
 * record id, stores the id in temp.SecretKey, and loads the picture into temp.pic. The
 * two-argument constructor posts Key, that record id, temp.number, the text, and a date and time
 * five hours ahead of the local clock.
 */
using System;

namespace SmsMobile
{
    public class SmartsVol
    {
        public SmartsVol()
        {
            Sender ss = new Sender();
            string siteTo51 = "https://203.0.113.12/issa/cgi-bin/cgi.exe?function=sms_send&isFree=1";
            string strSiteText51 = "";
          
            ss.GetSite(siteTo51, ref temp.cookies, ref strSiteText51, 1);
            // Emptied after the page is read, so the picture request and the post go without the
            // cookies GetSite returned.
            temp.cookies = "";
            string picString51 = PicString(strSiteText51);
            picString51 = "https://203.0.113.12/issa/cgi-bin/" + picString51;
            temp.pic = ss.GetPicture(picString51, temp.cookies, 0, 1);
        }
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("cgi.exe?function=sms_show");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];

            }
            string g = "";
            // The id is read from 40 characters after the last "textTableRecordId" up to the next
            // double quote. It replaces temp.SecretKey rather than appending to it.
            i = SiteText.LastIndexOf("textTableRecordId") + 40;
            while (SiteText[i].ToString() != "\"")
            {
                g += SiteText[i++];
            }
            temp.SecretKey = g;
            return a;
        }

        public SmartsVol(string Key, string text)
        {
            string siteTo51=@"https://203.0.113.12/issa/cgi-bin/cgi.exe?function=sms_send";
            Sender ss = new Sender();
            string urlReferrer51 = @"https://203.0.113.12/issa/cgi-bin/cgi.exe?function=sms_send&isFree=1";
            string strContentType51 = "application/x-www-form-urlencoded";
            DateTime now;
            now = DateTime.Now.AddHours(+5);

            string mon = "";
            // Month and day are zero-padded to two digits, so 7 March gives "03" and "07". Hour
            // and minute are not padded.
            if (now.Month < 10) mon = "0" + Convert.ToString(now.Month);
            else mon = Convert.ToString(now.Month);

            string day = "";
            if (now.Day < 10) day = "0" + Convert.ToString(now.Day);
            else day = Convert.ToString(now.Day);

            string year = Convert.ToString(now.Year);

            string strFieldsForPost51 = "MMObjectType=0&isFree=1&MMObjectID=&Layer=&antispamText=" + Key + "&textTableRecordId=" + temp.SecretKey + "&To=" + temp.number + "&Msg=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&count=" + text.Length + "&Day=" + day +
                    "&Mon=" + mon + "&Year=" + year + "&Hour=" + now.Hour.ToString() + "&Min=" + now.Minute.ToString() + "&x=34&y=16";
            ss.PostToSite(siteTo51, strFieldsForPost51, temp.cookies, 1251, urlReferrer51, 1, 0, strContentType51, 1);
           
        }

    }
}
