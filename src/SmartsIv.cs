/*
 * Posts an SMS form with no picture step. The parameterless constructor does nothing, and the
 * one-argument constructor sets fixed cookies and sends "7" plus temp.number and the text in code
 * page 1251.
 */
namespace SmsMobile
{
    public class SmartsIv
    {
        public SmartsIv()
        {

        }

        public SmartsIv(string text)
        {
            Sender ss = new Sender();
            temp.cookies=@"__utmz=204677650.1244817621.1.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none); __utma=204677650.1736786034.1244817621.1244817621.1245056441.2";
            string siteTo51 = @"http://ivanovo.smarts.ru/";
            // The phone field is temp.number unsplit, with a leading 7.
            string strFieldsForPost51 = "object=smssender&mode=send_sms&phone=7" + temp.number + "&sendtext=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) +
                "&chars=%3Cfont+color%3D%27green%27%3E4%3C%2Ffont%3E&x=47&y=10";
            string strContentType51 = "application/x-www-form-urlencoded";
            ss.PostToSite(siteTo51, strFieldsForPost51, temp.cookies, 1251, siteTo51, 0, 0, strContentType51, 0);
        }
    }
}
