/*
 * Sends a form with no picture step. The two-argument constructor looks up the operator prefix of
 * temp.number in oper.tatin with srch. It then posts that prefix together with the number, the
 * text in code page 1251, and the current unpadded date and time.
 */
using System;

namespace SmsMobile
{
    public class Tatincom
    {
        public Tatincom()
        {

        }
        /// <summary>
        /// Reads ss as records "prefix|low-high,". It returns the first prefix that starts n0 and
        /// is followed by as many digits as low has, with those digits between low and high
        /// inclusive. With "917|100-199," and "9171234567", "917" matches and "123" is in range, so
        /// it returns "917". An empty n0 or no match gives "". Each record, the last included,
        /// needs its closing ','.
        /// </summary>
        string srch(string ss, string n0)
        {
            for (int i = 0; i < ss.Length; )
            {
                string a = "";
                string s1 = "";
                string s2 = "";
                while (ss[i].ToString() != "|")
                {
                    a += ss[i++];
                }

                i++;
                while (ss[i].ToString() != "-")
                {
                    s1 += ss[i++];
                }
                i++;
                while (ss[i].ToString() != ",")
                {
                    s2 += ss[i++];
                }
                i++;
                if (n0.Length != 0)
                {
                    string s = "";
                    for (int j = 0; j < a.Length; j++)
                    {
                        s += n0[j].ToString();
                    }
                    string ns = "";
                    for (int j = 0; j < s1.Length; j++)
                    {
                        ns += n0[a.Length + j].ToString();
                    }
                    if ((a == s) & (Convert.ToInt32(s1) <= Convert.ToInt32(ns)) & (Convert.ToInt32(ns) <= Convert.ToInt32(s2)))
                        return a;
                }
            }
            return "";
        }

        public Tatincom(string Key, string text)
        {
            string number1 = srch(oper.tatin, temp.number);

            DateTime d;
            d = DateTime.Now;

            string m = d.Month.ToString();
            string day = d.Day.ToString();
            string year = d.Year.ToString();

            string siteTo = "https://sms.tatincom.ru/cgi-bin/cgi.exe?function=sms_send&isFree=1";
            Sender ss = new Sender();
            string urlReferrer = "https://sms.tatincom.ru/cgi-bin/cgi.exe?function=sms_send&isFree=1";
            string strContentType = "application/x-www-form-urlencoded";

            // sKod carries the prefix found by srch, and count is the plain character count of the
            // text.
            string strFieldsForPost = "sKod=" + number1 + "&To=" + temp.number + "&Msg=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&Sign=&count=" + text.Length +"&Hour="+ d.Hour.ToString()+"&Min="+ d.Minute.ToString() + "&Day=" + day+"&Mon="+ m +"&Year="+ year;


            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, urlReferrer, 1, 0, strContentType, 1);

        }
    }
}
