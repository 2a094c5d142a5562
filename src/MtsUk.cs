/*
 * Sets fixed cookies and loads the form page. If the page came back non-empty, it resets the same
 * cookies and loads the picture from a fixed address into temp.pic. The two-argument constructor
 * picks a network value from characters 3 and 4 of temp.number and posts it with the rest of the
 * number, the text and Key.
 */
namespace SmsMobile
{
    public class MtsUk
    {
        public MtsUk()
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.jeans.com.ua/ua/sms";
			temp.cookies="JEANS=SESSION_ID_PLACEHOLDER; __utmz=179891519.1246294204.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none); __utma=179891519.2464256251792091000.1246294204.1246294204.1246294204.1; __utmc=179891519; __utmb=179891519.2.10.1246294204";
            string strSiteText = "";
            ss.GetSite(siteTo, ref temp.cookies, ref strSiteText, 0);
            if (strSiteText != "")
            {
                // Whatever GetSite wrote to temp.cookies is replaced by the fixed set again.
                temp.cookies="JEANS=SESSION_ID_PLACEHOLDER; __utmz=179891519.1246294204.1.1.utmcsr=(direct)|utmccn=(direct)|utmcmd=(none); __utma=179891519.2464256251792091000.1246294204.1246294204.1246294204.1; __utmc=179891519; __utmb=179891519.2.10.1246294204";

                string picString = "http://www.jeans.com.ua/misc/sms_img.php";
                temp.pic = ss.GetPicture(picString, temp.cookies, 0, 0);
            }
        }


        public MtsUk(string Key, string text)
        {
            Sender ss = new Sender();
            string siteTo = @"http://www.jeans.com.ua/ua/sms";
            // Only four two-digit codes are mapped. For example "50" becomes "UMC", and any other
            // pair is sent as it is.
            string number1 = "" + temp.number[3] + temp.number[4];
            if (number1 == "66") number1 = "JEANS066";
            if (number1 == "95") number1 = "JEANS095";
            if (number1 == "99") number1 = "JEANS0699";
            if (number1 == "50") number1 = "UMC";
            string number2 = "";
            // Everything from index 5 on is the part sent as Phone1.
            for (int i = 5; i < temp.number.Length; i++)
                number2 += temp.number[i]; 
            string strContentType = "application/x-www-form-urlencoded";
            // len is 120 minus the character count, so a 20-character text gives 100.
            string strFieldsForPost = "cmdSend=sent&length_msg=&network1=" + number1 + "&Phone1=" +
                                number2 + "&Message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&len=" + (120 - text.Length) + "&anti=" + Key;
            ss.PostToSite(siteTo, strFieldsForPost, temp.cookies, 1251, siteTo, 0, 0, strContentType, 0);
            
        }
    }
}
