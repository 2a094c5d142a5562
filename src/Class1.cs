/*
 * Each class drives one web SMS form in two steps that share state through the fields of temp. The
 * parameterless constructor loads the send page, pulls the captcha image address and any hidden
 * form values out of the HTML, and stores the fetched image in temp.pic. The two-argument
 * constructor then posts the form with the typed code Key, the message and temp.number, reusing
 * temp.cookies and the temp.SecretKey values saved by the first step. So a class's first
 * constructor must run before its send constructor, and running another class's first constructor
 * in between overwrites that state. Messages are URL-encoded in code page 1251, except in SkyMsk
 * and DalSvM, which use UTF-8 and pass 65001 to PostToSite.
 */
using System;
using System.Windows.Forms;

namespace SmsMobile
{
    public class Etc
    {
        /// <summary>
        /// Requests the send page with an empty cookie string, which GetSite receives by ref
        /// together with SiteText. An empty SiteText skips the captcha step and leaves temp.pic
        /// unchanged. Otherwise the cookies are cleared again before the image request, and
        /// PicString saves the image's code in temp.SecretKey as a side effect.
        /// </summary>
        public Etc()
        {
           Sender sender = new Sender();
           string url = "http://www.etk.ru/etc_send_sms";
           string SiteText = "";
           temp.cookies = "";
          
           sender.GetSite(url, ref  temp.cookies, ref SiteText, 0);
           if (SiteText != "")
           {
               temp.cookies = "";
               string pictureUrl = PicString(SiteText);
               // PicString returns a site-relative path, so the host is prefixed here to make it
               // absolute.
               pictureUrl = "http://www.etk.ru" + pictureUrl;
               temp.pic = sender.GetPicture(pictureUrl, temp.cookies, 1,0);
           }
        }

        private string PicString(string SiteText)
        {
            string pictureUrl = "";
            // Copies from the last occurrence of the image path up to the closing double quote of
            // its attribute. If the marker is absent, LastIndexOf returns -1 and the indexer
            // throws.
            int j = SiteText.LastIndexOf("/pictures/etc_captchas");
            while (SiteText[j] != '\"')
            {
                pictureUrl += SiteText[j++];
            }
            // Index 23 is the length of "/pictures/etc_captchas/", so the loop takes the file name
            // up to its first dot. For example, "/pictures/etc_captchas/abc123.png" yields
            // "abc123". It is appended to whatever temp.SecretKey already holds, because the field
            // is not cleared here.
            for (j = 23; pictureUrl[j] != '.'; j++)
            {
                temp.SecretKey += pictureUrl[j];
            }

            return pictureUrl;
        }


        /// <summary>
        /// Sends the captcha_code saved by the parameterless constructor together with the user's
        /// answer in Key, so that constructor must have run first in the same session.
        /// </summary>
        public Etc(string Key, string text)
        {
            
            string url = "http://www.etk.ru/scripts/sms_send_new.cgi";
            string referer = "http://www.etk.ru/etc_send_sms";
            Sender sender = new Sender();
          
            string ContentType = "application/x-www-form-urlencoded";
            // The number is read from temp.number. The message goes into the form URL-encoded, the
            // key as typed.
            string postData = "to=" + temp.number + "&message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&send_date=&captcha_code=" + temp.SecretKey + "&captcha_text=" + Key;
            
            // Posts with the cookies kept from the captcha step and the send page as referer.
            sender.PostToSite(url, postData, temp.cookies, 1251, referer, 0, 0, ContentType,0);
        }

    }


    public class UlGsm
    {
        public UlGsm()
        {  
        }
        /// <summary>
        /// No captcha step is involved: Key is accepted but never used. The phone field is "7"
        /// followed by temp.number, and the form URL doubles as referer.
        /// </summary>
        public UlGsm(string Key, string text)
        {
            string url = "http://ul.smarts.ru";
            Sender sender = new Sender();
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "object=smssender&mode=send_sms&phone=7" + temp.number + "&sendtext=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&chars=%3Cfont+color%3D%27green%27%3E6%3C%2Ffont%3E&x=37&y=7";


            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class Ycc
    {
        public Ycc()
        {
            Sender sender = new Sender();
            string url = "http://www.ycc.ru/sendsms/";
            string SiteText = "";
            // Sends a fixed cookie string with the first page request instead of starting from
            // empty.
            temp.cookies = "PHPSESSID=SESSION_ID_PLACEHOLDER; hotlog=1; __utma=187867168.2105502992.1245217267.1246355998.1247291051.3; __utmc=187867168; __utmz=187867168.1247291051.3.2.utmccn=(referral)|utmcsr=4pda.ru|utmcct=/forum/index.php|utmcmd=referral; __utmb=187867168"; 
            sender.GetSite(url, ref temp.cookies, ref SiteText, 0);

            
            if (SiteText != "")
            {
                string pictureUrl = PicString(SiteText);
                // The image request uses the cookies as GetSite left them, before they are rebuilt
                // below.
                temp.pic = sender.GetPicture(pictureUrl, temp.cookies, 1, 0);
                temp.cookies = "PHPSESSID=SESSION_ID_PLACEHOLDER; hotlog=1; ";
                // Rebuilds the cookie string as a fixed prefix, then the text from the last
                // "MOTIV" in temp.SecretKey4 up to the next ';', then a fixed suffix. For example,
                // "...; MOTIV=x7; ..." contributes "MOTIV=x7". temp.SecretKey4 must already
                // contain that marker followed by a ';'.
                for (int i = temp.SecretKey4.LastIndexOf("MOTIV"); temp.SecretKey4[i].ToString() != ";"; i++)
                {
                    temp.cookies += temp.SecretKey4[i].ToString();
                }
                temp.cookies += "; __utma=187867168.2105502992.1245217267.1246355998.1247291051.3; __utmc=187867168; __utmz=187867168.1247291051.3.2.utmccn=(referral)|utmcsr=4pda.ru|utmcct=/forum/index.php|utmcmd=referral; __utmb=187867168";
             }
        }

        /// <summary>
        /// Builds an absolute image URL from the host plus the path up to the closing quote. It
        /// then resets temp.SecretKey to everything after the URL's last '='. For example,
        /// ".../sms.php?cc=4821" sets it to "4821".
        /// </summary>
        private string PicString(string SiteText)
        {
            string pictureUrl = "http://www.ycc.ru";
            int j = SiteText.LastIndexOf("/i/sms/sms.php");
            while (SiteText[j].ToString() != "\"")
            {
                pictureUrl += SiteText[j++].ToString();
            }
            j = pictureUrl.LastIndexOf("=") + 1;
            temp.SecretKey = "";
            while (j < pictureUrl.Length)
            {
                temp.SecretKey += pictureUrl[j++].ToString();
            }
            return pictureUrl;
        }

        /// <summary>
        /// Splits temp.number into its first five characters and the rest. For example,
        /// "9161234567" gives area "91612" and number "34567". The area is sent with a leading "7",
        /// the saved code as cc, and the user's answer as imgcc. temp.number must have at least
        /// five characters.
        /// </summary>
        public Ycc(string Key, string text)
        {
            string area = "";
            string number = "";
            for (int i = 0; i < 5; i++)
            {
                area += temp.number[i].ToString();
            }
            for (int i = 5; i < temp.number.Length; i++)
            {
                number += temp.number[i].ToString();
            }
            string url = "http://www.ycc.ru/sendsms/";
            Sender sender = new Sender();
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "sendsms=yes&cc=" + temp.SecretKey + "&from_name=%DF&prefix=7" + area + "&phone_number=" + number + "&text_sms=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&imgcc=" + Key + "&sim=248&submit.x=26&submit.y=10";


            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class Ncc
    {
        /// <summary>
        /// Starts with empty cookies. The HTML is parsed only when the page came back non-empty.
        /// </summary>
        public Ncc()
        {
            Sender sender = new Sender();
            string url = "http://sms.owap.biz/ncc/";
            string SiteText = "";
            temp.cookies = "";
            sender.GetSite(url, ref temp.cookies, ref SiteText,0);


            if (SiteText != "")
            {
                string pictureUrl = PicString(SiteText);
                temp.pic = sender.GetPicture(pictureUrl, temp.cookies, 1,0);

             }
        }

        /// <summary>
        /// Extracts three values from the page. The first is the image URL, from "img.php?sid=" to
        /// the closing quote, appended to the form's base address. The second is the form's post
        /// address, from the last "/ncc/index.php?" and prefixed with the host, stored in
        /// temp.SecretKey2. The third is the sid value after the image URL's last '=', stored in
        /// temp.SecretKey, which is reset first.
        /// </summary>
        private string PicString(string SiteText)
        {
            string pictureUrl = "http://sms.owap.biz/ncc/";
            int j = SiteText.LastIndexOf("img.php?sid=");
            while (SiteText[j].ToString() != "\"")
            {
                pictureUrl += SiteText[j++].ToString();
            }
            
            temp.SecretKey2 = "http://sms.owap.biz";
           
            j = SiteText.LastIndexOf("/ncc/index.php?");
            while (SiteText[j].ToString() != "\"")
            {
                temp.SecretKey2 += SiteText[j++].ToString();
            }
            j = pictureUrl.LastIndexOf("=") + 1;
            temp.SecretKey = "";
            while (j < pictureUrl.Length)
            {
                temp.SecretKey += pictureUrl[j++].ToString();
            }
            return pictureUrl;
        }
        /// <summary>
        /// Posts to the address saved in temp.SecretKey2, which is only set by the parameterless
        /// constructor. The same address is used as referer, and the saved sid is sent back with
        /// the user's code.
        /// </summary>
        public Ncc(string Key, string text)
        {
            string url = temp.SecretKey2;
            Sender sender = new Sender();
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "code=" + Key + "&phone=" + temp.number + "&text=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&sid=" + temp.SecretKey;


            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class Tsmarts
    {
        public Tsmarts()
        {
        }
        /// <summary>
        /// Needs no captcha and takes only the text. It replaces temp.cookies with a fixed string,
        /// so any cookies from an earlier step of another class are dropped.
        /// </summary>
        public Tsmarts(string text)
        {
            string url = "http://tatarstan.smarts.ru/";
            temp.cookies = "__utmz=204677650.1244817621.1.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none); __utma=204677650.1736786034.1244817621.1244817621.1245056441.2";
            Sender sender = new Sender();
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "object=smssender&mode=send_sms&phone=7" + temp.number + "&sendtext=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&chars=%3Cfont+color%3D%27green%27%3E6%3C%2Ffont%3E&x=17&y=2";


            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class Sotel
    {
        /// <summary>
        /// After loading the page, keeps only the cookie text before the first ';', which is the
        /// first name=value pair. For example, "SID=ab12; path=/" becomes "SID=ab12". That loop
        /// requires temp.cookies to contain a ';'.
        /// </summary>
        public Sotel()
        {
            Sender sender = new Sender();
            string url = "http://www.sotel-ccb.ru/www/Portal/";
            string SiteText = "";
            temp.cookies = "";
            sender.GetSite(url, ref temp.cookies, ref SiteText,0);


            if (SiteText != "")
            {
                int i = 0;
                string coock = "";
                while (temp.cookies[i].ToString() != ";")
                {
                    coock += temp.cookies[i++].ToString();
                }
                temp.cookies = coock;
                string pictureUrl = "http://www.sotel-ccb.ru/www/Portal/" + PicString(SiteText);
               
                temp.pic = sender.GetPicture(pictureUrl, temp.cookies, 1,0);

            }
        }

        /// <summary>
        /// Returns the relative "imgsms.php?id=..." reference up to its closing quote. The caller
        /// prefixes the portal address.
        /// </summary>
        private string PicString(string SiteText)
        {
            string pictureUrl = "";
            int j = SiteText.LastIndexOf("imgsms.php?id=");
            while (SiteText[j].ToString() != "\"")
            {
                pictureUrl += SiteText[j++].ToString();
            }
            return pictureUrl;
        }
        /// <summary>
        /// Sends temp.number without its first three characters. For example, "7912345678" becomes
        /// "2345678". The button field carries a fixed pre-encoded value.
        /// </summary>
        public Sotel(string Key, string text)
        {
            string url = "http://www.sotel-ccb.ru/www/Portal/";
            Sender sender = new Sender();
            string number = "";
            for (int i = 3; i < temp.number.Length; i++)
            {
                number += temp.number[i].ToString();
            }

            string ContentType = "application/x-www-form-urlencoded";
            string postData = "number=" + number + "&message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&code=" + Key + "&send=%CE%F2%EF%F0%E0%E2%E8%F2%FC";

            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class SkySsb
    {
        /// <summary>
        /// Uses the same pattern as Sotel: the cookie is trimmed to its first pair, and the image
        /// URL is the script path plus the query string found in the page.
        /// </summary>
        public SkySsb()
        {
            Sender sender = new Sender();
            string url = "http://app.spb.skylink.ru:7771/my_service/sms.jsp?r=78";
            string SiteText = "";
            temp.cookies = "";
            sender.GetSite(url, ref temp.cookies, ref SiteText,0);


            if (SiteText != "")
            {
                int i = 0;
                string coock = "";
                while (temp.cookies[i].ToString() != ";")
                {
                    coock += temp.cookies[i++].ToString();
                }
                temp.cookies = coock;
                string pictureUrl = "http://app.spb.skylink.ru:7771/my_service/sms.jsp" +  PicString(SiteText);
               
                temp.pic = sender.GetPicture(pictureUrl, temp.cookies, 1,0);

            }
        }

        /// <summary>
        /// Starts at "?code_image=", so the returned text is a query string to append to the script
        /// path.
        /// </summary>
        private string PicString(string SiteText)
        {
            string pictureUrl = "";
            int j = SiteText.LastIndexOf("?code_image=");
            while (SiteText[j].ToString() != "\"")
            {
                pictureUrl += SiteText[j++].ToString();
            }
            return pictureUrl;
        }

        /// <summary>
        /// Posts back to the same page that was loaded, with the phone prefixed by "8".
        /// </summary>
        public SkySsb(string Key, string text)
        {
            string url = "http://app.spb.skylink.ru:7771/my_service/sms.jsp?r=78";


            Sender sender = new Sender();
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "code=" + Key + "&phone=8" + temp.number + "&smsbody=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) ;
            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class DalSv
    {
        /// <summary>
        /// Loads the send page, trims the cookie to its first pair, and fetches the image from a
        /// reference found in the page.
        /// </summary>
        public DalSv()
        {
            Sender sender = new Sender();
            string url = "http://sms.kamchatka.ru/?page=smssend";
            string SiteText = "";
            temp.cookies = "";
            sender.GetSite(url, ref temp.cookies, ref SiteText,0);


            if (SiteText != "")
            {
                int i = 0;
                string coock = "";
                while (temp.cookies[i].ToString() != ";")
                {
                    coock += temp.cookies[i++].ToString();
                }
                temp.cookies = coock;
                string pictureUrl = "http://sms.kamchatka.ru/" + PicString(SiteText);
                
                temp.pic = sender.GetPicture(pictureUrl, temp.cookies, 1,0);

            }
        }

        /// <summary>
        /// The reference starts with '/', so the caller's trailing slash yields a double slash in
        /// the final URL.
        /// </summary>
        private string PicString(string SiteText)
        {
            string pictureUrl = "";
            int j = SiteText.LastIndexOf("/?page=site_checkpic&t=");
            while (SiteText[j].ToString() != "\"")
            {
                pictureUrl += SiteText[j++].ToString();
            }
            return pictureUrl;
        }
        /// <summary>
        /// Posts to a result page rather than the page that was loaded. That result page also
        /// serves as referer, and the Select and Submit2 fields are fixed pre-encoded values.
        /// </summary>
        public DalSv(string Key, string text)
        {
            string url = "http://sms.kamchatka.ru/index.php?page=smssend_result";


            Sender sender = new Sender();
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "Num2=" + temp.number + "&Select=%D8%E0%E1%EB%EE%ED%FB&Msg2=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&AbSignDef=&UN=" + Key + "&Submit2=%CE%F2%EF%F0%E0%E2%E8%F2%FC" ;
            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        }
    }

    public class SkyMsk
    {
        /// <summary>
        /// Extracts the page's two hidden ASP.NET state fields and the image reference in a single
        /// SecretFound call. It then keeps the first cookie pair and appends a fixed set of further
        /// cookies before requesting the image.
        /// </summary>
        public SkyMsk()
        {
            Sender sender = new Sender();
            string url = "http://www.skylink.ru/pages/sms.aspx?r=77";
            string SiteText = "";
            temp.cookies = "";
            sender.GetSite(url, ref temp.cookies, ref SiteText, 0);


            if (SiteText != "")
            {
                // temp.SecretKey and temp.SecretKey2 are passed by ref and appended to, not
                // cleared, so they must be empty beforehand for the later post to carry only this
                // page's values.
                string pictureUrl = SecretFound(SiteText, ref temp.SecretKey, ref temp.SecretKey2);
                string antiUrl = "http://www.skylink.ru/pages/" + pictureUrl;
                int i = 0;
                string coock = "";
                while (temp.cookies[i].ToString() != ";")
                {
                    coock += temp.cookies[i++];
                }
                coock += "; RegionID=77; hotlog=1; __utmz=52686378.1247989248.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none); __utma=52686378.3181467082813494000.1247989248.1247989248.1247989248.1; __utmc=52686378; __utmb=52686378.1.10.1247989248";

                temp.cookies = coock;
                temp.pic = sender.GetPicture(antiUrl, temp.cookies, 0, 0);

            }
        }

        /// <summary>
        /// The offsets 24 and 26 are the lengths of the markers id="__VIEWSTATE" value=" and
        /// __EVENTVALIDATION" value=", so each copy starts at the first character of the value. The
        /// value is copied up to its closing quote. The image reference is copied from
        /// "img_gen.ashx?text=" to its quote and returned.
        /// </summary>
        private string SecretFound(string SiteText, ref string secretKey, ref string secretKey2)
        {
            string pictureUrl = "";
            int j = SiteText.LastIndexOf("id=\"__VIEWSTATE\" value=\"") + 24;
            while (SiteText[j].ToString() != "\"")
            {
                secretKey += SiteText[j++].ToString();
            }

            int i = SiteText.LastIndexOf("__EVENTVALIDATION\" value=\"") + 26;
            while (SiteText[i].ToString() != "\"")
            {
                secretKey2 += SiteText[i++].ToString();
            }
            int k = SiteText.LastIndexOf("img_gen.ashx?text=");
            while (SiteText[k].ToString() != "\"")
            {
                pictureUrl += SiteText[k++].ToString();
            }

            return pictureUrl;
        }
        /// <summary>
        /// Returns the saved state fields with Trans applied. It also sends the message length as a
        /// separate field, counted in UTF-16 characters, because it uses textii.Length.
        /// </summary>
        public SkyMsk(string Key, string textii)
        {
            string url = "http://www.skylink.ru/pages/sms.aspx?r=77";


            Sender sender = new Sender();
            string secretkey = Trans(temp.SecretKey);
            string secretkey2 = Trans(temp.SecretKey2);
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "__EVENTTARGET=&__EVENTARGUMENT=&__VIEWSTATE=" + secretkey + "&__EVENTVALIDATION=" + secretkey2 + "&ctl00%24Ctrl_main_menu1%24hf_partID=1&ctl00%24Ctrl_part_menu1%24hf_partID=1&ctl00%24txtSearch=&ctl00%24pageContent%24TextBox1=" + Key + "&ctl00%24pageContent%24TextBox2=" + temp.number + "&ctl00%24pageContent%24TextBox3=" + System.Web.HttpUtility.UrlEncode(textii, System.Text.Encoding.UTF8) + "&ctl00%24pageContent%24TextBox4=" + textii.Length + "&ctl00%24pageContent%24BtnSend=%D0%9E%D1%82%D0%BF%D1%80%D0%B0%D0%B2%D0%B8%D1%82%D1%8C";

            // 65001 matches the UTF-8 encoding used for the message above.
            sender.PostToSite(url, postData, temp.cookies, 65001, url, 0, 0, ContentType,0);
        }

        /// <summary>
        /// Percent-encodes only '+', '/' and '=' and copies every other character unchanged. That
        /// is enough for Base64 text such as ASP.NET state fields, whose other characters are
        /// letters and digits. For example, "ab+/=" becomes "ab%2b%2f%3d".
        /// </summary>
        private string Trans(string key)
        {
        string newkey = "";
            for (int i = 0; i < key.Length; i++)
            {
                if (key[i].ToString() == "+") newkey += "%2b";
                else
                    if (key[i].ToString() == "/")  newkey += "%2f";
                        else
                            if (key[i].ToString() == "=") newkey += "%3d";
                            else
                                newkey += key[i];
            }
         return newkey;
        }

  
    }
    public class DalSvM
    {
        /// <summary>
        /// Requests a page over HTTPS and passes 1 as the last argument to GetSite and GetPicture,
        /// unlike the other classes. It saves the hidden record id in temp.SecretKey and fetches
        /// the antispam image.
        /// </summary>
        public DalSvM()
        {
            Sender sender = new Sender();
            string url = "https://icm.magadan.ru/cgi-bin/cgi.exe?function=sms_send&isFree=1";
            string SiteText = "";
            temp.cookies = "";
            sender.GetSite(url, ref temp.cookies, ref SiteText, 1);


            if (SiteText != "")
            {
                string pictureUrl = SecretFound(SiteText, ref temp.SecretKey);
                string antiUrl = "https://icm.magadan.ru/cgi-bin/" + pictureUrl;
              
                temp.pic = sender.GetPicture(antiUrl, temp.cookies, 0, 1);

            }
        }

        /// <summary>
        /// Skips past the marker by adding its own length, then copies the hidden textTableRecordId
        /// value up to its quote. The value is appended to secretKey, which is not cleared here.
        /// The image reference starts at "cgi.exe?..." and is later prefixed with the cgi-bin path.
        /// </summary>
        private string SecretFound(string SiteText, ref string secretKey)
        {
            string pictureUrl = "";
            int j = SiteText.LastIndexOf("textTableRecordId\" type=\"hidden\" value=\"") + "textTableRecordId\" type=\"hidden\" value=\"".Length;
            while (SiteText[j].ToString() != "\"")
            {
                secretKey += SiteText[j++].ToString();
            }

            int k = SiteText.LastIndexOf("cgi.exe?function=sms_show_antispam_image&");
            while (SiteText[k].ToString() != "\"")
            {
                pictureUrl += SiteText[k++].ToString();
            }

            return pictureUrl;
        }
        /// <summary>
        /// Sends the saved record id with the typed code and the UTF-8 message. count is
        /// textii.Length, and the date and delay fields are fixed values.
        /// </summary>
        public DalSvM(string Key, string textii)
        {
            string url = "https://icm.magadan.ru/cgi-bin/cgi.exe?function=sms_send";

            Sender sender = new Sender();
          
            string postData = "MMObjectType=0&isFree=1&MMObjectID=&antispamText=" + Key + "&textTableRecordId=" + temp.SecretKey + "&To=" + temp.number + "&Msg=" + System.Web.HttpUtility.UrlEncode(textii, System.Text.Encoding.UTF8) + "&count=" + textii.Length + "&Day=06&Mon=03&Year=2010&Hour=10&Min=16&DelayDay=05&DelayMon=03&DelayYear=2008&DelayHour=10&DelayMin=15&x=31&y=14";
            string ContentType = "application/x-www-form-urlencoded";
            sender.PostToSite(url, postData, temp.cookies, 65001, url, 0, 0, ContentType,1);
        }


    }

    public class Velcom
    {
        /// <summary>
        /// Unlike the other captcha steps, temp.cookies is not cleared first, so whatever value it
        /// holds goes into GetSite. The page text is only checked for being non-empty, and the
        /// image comes from a fixed address rather than one parsed from the page.
        /// </summary>
        public Velcom()
        {
          
            Sender sender = new Sender();
            string url1 = "http://websms.velcom.by/ru/services/web-sms/";
            string SiteText = "";
            sender.GetSite(url1, ref temp.cookies, ref SiteText, 0);


            if (SiteText != "")
            {
                int i = 0;
                string coock = "";
                while (temp.cookies[i].ToString() != ";")
                {
                    coock += temp.cookies[i++].ToString();
                }
                temp.cookies = coock;
                string url = "http://websms.velcom.by/sitehtml/killbot.php";
                temp.pic = sender.GetPicture(url, temp.cookies,0,0);
                            
            }
        }
      

        /// <summary>
        /// Sends temp.number from index 5 onward. For example, "375291234567" becomes "1234567".
        /// num is the number of characters left: if temp.maxLen is 140 and the text has 20
        /// characters, it sends 120. sms and gp are fixed values.
        /// </summary>
        public Velcom(string Key, string text)
        {
            string number = "";
            for (int i = 5; i < temp.number.Length; i++) number += temp.number[i].ToString();
            string url = "http://websms.velcom.by/ru/services/web-sms/";

            Sender sender = new Sender();
            
            string ContentType = "application/x-www-form-urlencoded";
            string postData = "send=1&sms=ytcghfdtlkbdjgjfkexbk&gp=uyrtaabd1_aavvci&_en=0&_by=0&nat=29&phone=" + number + "&smslang=rus&SM=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&num=" + (temp.maxLen - text.Length) + "&m1=" + Key;


            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);
        
        
        }
    }

     public class MtsBel
    {
        /// <summary>
        /// Fetches the page through Soc with a host and path instead of GetSite. temp.cookies is
        /// set to empty and stays empty for the image request.
        /// </summary>
        public MtsBel()
        {
          
            Sender sender = new Sender();
            string SiteText = "";
            temp.cookies = "";
            

            SiteText = sender.Soc("www.freesms.mts.by", "/cgi-bin/cgi.exe?function=sms_send&isFree=1");

            if (SiteText != "")
            {
                string url = "http://www.freesms.mts.by/cgi-bin/" + PicString(SiteText);
                temp.pic = sender.GetPicture(url, temp.cookies,1,0);
                            
            }
        }
        /// <summary>
        /// Returns the relative antispam image reference up to its quote. It also resets
        /// temp.SecretKey to the hidden textTableRecordId value, found by skipping past the
        /// marker's full length.
        /// </summary>
        private string PicString(string SiteText)
        {
            string pictureUrl = "";
            int j = SiteText.LastIndexOf("cgi.exe?function=sms_show_antispam_image&ImageNumber=");
            while (SiteText[j].ToString() != "\"")
            {
                pictureUrl += SiteText[j++].ToString();
            }
            temp.SecretKey = "";
            string st = "textTableRecordId\" type=\"hidden\" value=\"";
            j = SiteText.LastIndexOf(st) + st.Length;
            while(SiteText[j].ToString() != "\"")
            {
                temp.SecretKey += SiteText[j++].ToString();
            }
           

            return pictureUrl;
        }

        /// <summary>
        /// Derives the fields from temp.number. For example, "375291234567" gives NDC "29" from
        /// characters 3 and 4, and mobnum "1234567" from index 5. The full number still goes in To,
        /// and the saved record id goes in textTableRecordId.
        /// </summary>
        public MtsBel(string Key, string text)
        {
            string NDC = temp.number[3].ToString() + temp.number[4].ToString();
            string number = "";
            for (int i = 5; i < temp.number.Length; i++) number += temp.number[i].ToString();
            string url = "http://www.freesms.mts.by/cgi-bin/cgi.exe?function=sms_send";

            Sender sender = new Sender();

            string ContentType = "application/x-www-form-urlencoded";
            string postData = "MMObjectType=0&isFree=1&MMObjectID=&antispamText=" + Key + "&textTableRecordId=" + temp.SecretKey + "&Prefix=375&To=" + temp.number + "&NDC=" + NDC + "&mobnum=" + number + "&Msg=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&count=" + text.Length + "&Hour=10&Min=05&Day=02&Mon=08&Year=2010";
            sender.PostToSite(url, postData, temp.cookies, 1251, url, 0, 0, ContentType,0);


        }
    }

    
  
  
}
