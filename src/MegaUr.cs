/*
 * Loads a form page, keeps the first cookie pair and adds "sg=1". It then takes the picture path
 * and the key after its last '=', and loads the picture into temp.pic. The two-argument
 * constructor splits temp.number into three and seven digits and posts them with the text, Key and
 * temp.SecretKey.
 */
using System;

namespace SmsMobile
{
    public class MegaUr
    {
        public MegaUr()
        {
            Sender ss = new Sender();
            string siteTo = @"http://megafonural.ru/sms/";
            string strSiteText = "";
            
            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                int i;
                string tempCookies = "";
               
                // Copies temp.cookies up to the first ';', so "a=1; b=2" becomes "a=1".
                for (i = 0; temp.cookies[i].ToString() != ";"; )
                {
                    tempCookies += temp.cookies[i++];
                }
                temp.cookies = tempCookies + "; sg=1";
                string picString = PicString(strSiteText);
                picString = "http://megafonural.ru" + picString;
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }
        string PicString(string SiteText)
        {
            string a = "";
            int i = SiteText.LastIndexOf("/images/sms/sms.gif");
            while (SiteText[i].ToString() != "\"")
            {
                a += SiteText[i++];
              
            }
            // Appends the part after the last '=' to temp.SecretKey, so "/images/sms/sms.gif?c=77"
            // adds "77". The field must therefore be empty beforehand.
            i = a.LastIndexOf("=") + 1;
            for (int j = i; j<a.Length; j++)
            {        
                temp.SecretKey += a[j];
            }
            return a;
        }

        public MegaUr(string Key,string text)
        {
            string number1 = "";
            for (int i = 0; i < 3; i++)
                number1 += temp.number[i];
            string number2="";
            string siteTo = @"http://megafonural.ru/sms/";
            for (int i = 3; i < 10; i++)
                number2 += temp.number[i];
            Sender ss = new Sender();
            string urlReferrer = @"http://megafonural.ru/sms/?s";
            string strContentType = "application/x-www-form-urlencoded";
            
            // messlen is 280 minus the character count, so a 40-character text gives 240. The
            // stored key goes as cc and Key as vixod.
            string strFieldsForPost = "cc=" + temp.SecretKey + "&prefix=" + number1 + "&Addr=" + number2 + "&txtSM=" +
                                    System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&messlen=" + (280-text.Length) + "&send_time=now&vixod=" + Key + "&image.x=39&image.y=0";
                      
            // Here the address ending in "?s" is the post target, and the plain page is passed as
            // referrer.
            ss.PostToSite(urlReferrer, strFieldsForPost, temp.cookies, 1251, siteTo, 1, 0, strContentType, 0);
            
        }
    }
    
}
