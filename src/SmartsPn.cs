/*
 * Empties temp.cookies, loads a form page, takes the picture path and a digest value from it, and
 * loads the picture into temp.pic. The two-argument constructor posts the first six characters of
 * temp.number as prefix, the rest as suffix, plus the text, Key and the digest.
 */
using System;

namespace SmsMobile
{
    public class SmartsPn
    {
        public SmartsPn()
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.penza-gsm.ru/index?destination=sms";
            string strSiteText = "";
            // Cleared first, so the page request starts without earlier cookies.
            temp.cookies = "";
            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                string picString = PicString(strSiteText);
                picString = "http://www.penza-gsm.ru" + picString;

                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }

        
        string PicString(string SiteText)
        {
            string a = "";
            // The path runs from the last "/cgi-bin/img.pl?key_id=" up to the next double quote.
            int i = SiteText.LastIndexOf("/cgi-bin/img.pl?key_id=");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];

            }
            // The digest is read from 15 characters after the last "digest" up to the next double
            // quote. It is appended to temp.SecretKey, which must therefore be empty beforehand.
            i = SiteText.LastIndexOf("digest") + 15;
            while (SiteText[i].ToString() != "\"")
            {
                temp.SecretKey += SiteText[i++];
            }
            return a;
        }

        public SmartsPn(string Key, string text)
        {
            string number1 = "";
            int i = 0;
            while (i < 6)
            {
                number1 += temp.number[i++];
            }
            string number2 = "";
            i = 6;
            while (i < temp.number.Length)
            {
                number2 += temp.number[i++];
            }
            string siteTo = @"http://www.penza-gsm.ru/index?destination=sms";
            Sender ss = new Sender();
            string urlReferrer = @"http://www.penza-gsm.ru/index?destination=sms";
            string strContentType = "application/x-www-form-urlencoded";

            // sendtext_len is the plain character count, and the prefix gets a leading 7.
            string strFieldsForPost = "destination=sms&action=send&tmpl=&phone_prefix=7" + number1 + "&phone_suffix=" + number2 + "&sendtext_len="+text.Length+
                "&sendtext_len_max=264&sendtext="+System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251))+"&key_word="+Key+"&digest="+temp.SecretKey;


            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, urlReferrer, 0, 0, strContentType, 0);
            
        }

        
        }
        
    }
