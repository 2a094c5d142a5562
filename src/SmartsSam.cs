/*
 * Posts an SMS form with no picture step. The one-argument constructor sends "7" plus temp.number
 * and the text in code page 1251, using whatever temp.cookies already holds.
 */
namespace SmsMobile
{
    public class SmartsSam
    {
        /// <summary>
        /// Does nothing; only the text constructor sends.
        /// </summary>
        public SmartsSam()
        {
            
        }

        public SmartsSam(string text)
        {
            Sender ss = new Sender();
            string siteTo51 = @"http://www.samara-gsm.ru/?smssended=1";
            string strFieldsForPost51 = "object=smssender&mode=send_sms&phone=7" + temp.number + "&sendtext=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) +
                "&chars=%3Cfont+color%3D%27green%27%3E8%3C%2Ffont%3E&x=5&y=12";
            string strContentType51 = "application/x-www-form-urlencoded";
            
            ss.PostToSite(siteTo51, strFieldsForPost51, temp.cookies, 1251, siteTo51, 0, 0, strContentType51, 0);
        }
    }
}
