/*
 * Follows the same two-step pattern. The parameterless constructor fetches the form page, keeps
 * only the first cookie pair plus fixed tracking values, and loads the picture from a fixed
 * address into temp.pic. The two-argument constructor posts the split number, the text and Key
 * with those cookies.
 */
namespace SmsMobile
{
    public class BeeUk
    {
        public BeeUk()
        {
            Sender ss = new Sender();
            string siteTo = @"http://203.0.113.53/";
            string strSiteText = "";

            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                int i;
                string tempCookies = "";
              
                // Keeps temp.cookies up to the first ';', so "a=1; b=2" becomes "a=1".
                for (i = 0; temp.cookies[i].ToString() != ";"; )
                {
                    tempCookies += temp.cookies[i++];
                }
                temp.cookies = tempCookies + "; __utma=172419429.1170973751.1245078230.1245078230.1245078230.1; __utmz=172419429.1245078230.1.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none); __utmb=172419429";
                string picString = "http://203.0.113.53/cap.php";
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }

        public BeeUk(string Key, string text)
        {
            // Characters 2 to 4 of temp.number form the prefix, and everything from index 5 on
            // forms the rest.
            string number1 = string.Concat(temp.number[2], temp.number[3], temp.number[4]);
            string number2 = "";
            string siteTo = @"http://203.0.113.53/";
            for (int i = 5; i < temp.number.Length; i++)
                number2 += temp.number[i];
            Sender ss = new Sender();
            string urlReferrer = @"http://203.0.113.53/";
            string strContentType = "application/x-www-form-urlencoded";

            // message_limit is 118 minus the character count, so an 18-character text sends 100.
            // The text itself is encoded in code page 1251.
            string strFieldsForPost = "op=send_sms&dlina=118&lg=latukr&num_pref=" + number1 + "&phone_num=" + number2 + "&text_message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&lang=latukr&message_limit=" + (118 - text.Length) + "&keystring=" + Key +
                                      "&submit=%C2%B3%E4%EF%F0%E0%E2%E8%F2%E8";


            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, urlReferrer, 1, 0, strContentType, 0);

        }
    }
}
