/*
 * Performs the HTTP work for the operator gateways and hands results back mostly through shared
 * temp fields rather than return values. Each operator class shown first runs its parameterless
 * constructor to open a session, gather cookies into temp.cookies and load a picture into
 * temp.pic. Its (Key, text) constructor then posts the message with that cookie string. GetPicture
 * stores any new cookie in temp.SecretKey4. PostToSite appends the response body to temp.SecretKey
 * and sets temp.rez to 1 on success. The posting constructors read temp.number, so it must be set
 * before they run.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Drawing;

namespace SmsMobile
{
    /// <summary>
    /// Sender keeps no fields, so callers create a fresh instance per request without losing
    /// anything.
    /// </summary>
    public class Sender
    {
        #region Sender
        public Sender()
        {
        }
        /// <summary>
        /// Sends a raw HTTP/1.1 GET to port 80 of the first resolved address. "Connection: Close"
        /// makes the server end the stream, so the loop stops when Receive returns 0. The result
        /// includes the response headers. It is empty if a socket error comes before any data.
        /// </summary>
        public string Soc(string ss, string ss1)
        {
            // Only the first resolved address is tried. An empty address list makes AddressList[0]
            // throw here, before the try block.
            string ip_adress = System.Net.Dns.GetHostByName(ss).AddressList[0].ToString();
            string params_to_send = "GET " + ss1 + " HTTP/1.1\r\nHost: " + ss + "\r\nConnection: Close\r\n\r\n";
            // The same ASCII encoding builds the request and decodes the reply, so any byte above
            // 127 in the page comes back as '?'.
            System.Text.ASCIIEncoding Encoding = new ASCIIEncoding();
            byte[] to_send = Encoding.GetBytes(params_to_send);
            // Replies are read in 256-byte chunks and appended to page one at a time.
            Byte[] response = new Byte[256];
            Socket fd = null;
            string page = "";
            try
            {
                //соединяемся
                IPEndPoint remote_addr = new IPEndPoint(IPAddress.Parse(ip_adress), 80);
                fd = new Socket(remote_addr.AddressFamily, SocketType.Stream,
                                      ProtocolType.Tcp);
                fd.Connect(remote_addr);
                //посылаем
                fd.Send(to_send, to_send.Length, 0);
                //читаем
                int bytes = fd.Receive(response, response.Length, 0);
                // If Receive returns 0 at once, nothing is appended and the loop below is skipped.
                page = page + Encoding.GetString(response, 0, bytes);
                //читаем
                while (bytes > 0)
                {
                    bytes = fd.Receive(response, response.Length, 0);
                    page = page + Encoding.GetString(response, 0, bytes);
                }

            }
            catch (System.Net.Sockets.SocketException)
            {
            }

            // Beeline searches this string for its session cookie, which only works because the
            // headers are kept in the result.
            fd.Close(); return page;
        }
        /// <summary>
        /// The body is appended to SiteText rather than replacing it, so callers pass an empty
        /// string. cookies is overwritten only when the response carries Set-Cookie; otherwise the
        /// caller's value is kept.
        /// </summary>
        public void GetSite(string url, ref string cookies, ref string SiteText, int https)
        {
            // Expect100Continue is a process-wide ServicePointManager setting, so it also affects
            // every later request in the program.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
            req.Method = "GET";
            req.UserAgent = "Mozila/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; MyIE2;)";
            req.Accept = "text/html, application/xml;q=0.9, application/xhtml+xml, image/png, image/jpeg, image/gif, image/x-xbitmap, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*;q=0.1";
            req.Headers.Add("Accept-Language", "ru,en;q=0.9,ru-RU;q=0.8");
            req.Headers.Add("Accept-Encoding", "deflate, gzip, x-gzip, identity, chunked, *;q=0");
            // The framework unpacks gzip or deflate bodies, so the reader below sees plain text.
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Timeout is in milliseconds, so 80000 allows 80 seconds for the response.
            req.Timeout = 80000;
            req.AllowWriteStreamBuffering = true;
            try
            {
                if (!(string.IsNullOrEmpty(cookies)))
                {
                    req.Headers.Add("Cookie", cookies);
                }
                if (https == 1)
                {
                    // CertificatePolicy is global and stays set after this call, so it also
                    // governs later HTTPS requests made anywhere in the process.
                    System.Net.ServicePointManager.CertificatePolicy = new SmsMobile.TrustAllCertificatePolicy();
                }
                System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();
                // The whole Set-Cookie value, attributes included, becomes the cookie string sent
                // on the next request.
                if (!(string.IsNullOrEmpty(res.Headers["Set-Cookie"])))
                {
                    cookies = res.Headers["Set-Cookie"];

                }
                System.IO.Stream myResponseStream = res.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(myResponseStream);
                char[] ch = new char[256];
                // Errors while reading are swallowed, so SiteText can end up holding only part of
                // the page.
                try
                {
                    int actual = reader.Read(ch, 0, 256);
                    while (actual > 0)
                    {
                        SiteText = SiteText + new string(ch, 0, actual);
                        actual = reader.Read(ch, 0, 256);
                    }
                }
                catch
                {
                }
                reader.Close();
                res.Close();
                return;
            }
            catch (System.Net.WebException e)
            {
                // A WebException, which includes timeouts and HTTP error statuses, only shows a
                // message, and SiteText and cookies keep what they had. Other exception types
                // propagate to the caller.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }

        }

        /// <summary>
        /// Gzip 1 turns on compressed transfer. On any failure it shows a message and returns a
        /// blank 100 by 100 bitmap, so callers always get an image and never null.
        /// </summary>
        public Bitmap GetPicture(string url, string cookies, int Gzip, int https)
        {
            System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
            req.Method = "GET";
            req.UserAgent = "Mozila/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; MyIE2;)";
            req.Accept = "text/html, application/xml;q=0.9, application/xhtml+xml, image/png, image/jpeg, image/gif, image/x-xbitmap, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*;q=0.1";
            if (Gzip == 1)
            {
                req.Headers.Add("Accept-Encoding", "deflate, gzip, x-gzip, identity, *;q=0");
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }
            // The Referer depends on the shared temp.oper, so SearchOperator must run first for
            // this header to be set.
            if (temp.oper == "Velcom") req.Referer = "http://websms.velcom.by/ru/services/web-sms/"; //РЕФЕРЕР!!!
            try
            {
                if (!(string.IsNullOrEmpty(cookies)))
                {
                    req.Headers.Add("Cookie", cookies);
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Я не смог кукис добавить для картинки");
            }


            try
            {
                if (https == 1)
                {
                    System.Net.ServicePointManager.CertificatePolicy = new SmsMobile.TrustAllCertificatePolicy();
                }

                System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();
                // A cookie set by the picture response goes to temp.SecretKey4. The caller's
                // cookie string is a value parameter and does not see it.
                if (!(string.IsNullOrEmpty(res.Headers["Set-Cookie"]))) { temp.SecretKey4 = res.Headers["Set-Cookie"]; }
                System.IO.Stream myResponseStream = res.GetResponseStream();
                System.IO.MemoryStream picture = new System.IO.MemoryStream();
                // The whole body is copied into memory first, because a Bitmap built from a stream
                // needs that stream to stay open; picture is therefore never closed here.
                myResponseStream.CopyTo(picture);
                res.Close();
                Bitmap bitmap = new Bitmap(picture);
                return bitmap;
            }
            catch (System.Exception)
            {
                MessageBox.Show("Сбой при запросе картинки... Повторите запрос");
                return new Bitmap(100, 100);
            }

        }
        /// <summary>
        /// kod is the code page for both the request body and the response reader, and uri2 becomes
        /// the Referer. keepAl 1 turns keep-alive off and autoRed 1 turns automatic redirects off,
        /// so 0 gives the default behaviour for both.
        /// </summary>
        public void PostToSite(string uri, string posting, string cookies, int kod, string uri2, int autoRed, int keepAl, string CType, int https)
        {
            System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(uri);
            req.Method = "POST";
            if (keepAl == 1)
            {
                req.KeepAlive = false;
            }
            else req.KeepAlive = true;
            req.Referer = uri2;
            req.UserAgent = "Mozila/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; MyIE2;)";
            req.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
            req.Headers.Add("Accept-Language", "ru,en;q=0.9,ru-RU;q=0.8");
            try
            {
                if (!(string.IsNullOrEmpty(cookies)))
                {
                    req.Headers.Add("Cookie", cookies);
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Кукисы не могу закинуть");
            }
            if (autoRed == 1)
            {
                // With redirects off, a redirect reply is itself the response, and its body is
                // what gets appended to temp.SecretKey.
                req.AllowAutoRedirect = false;
            }
            try
            {
                if (https == 1)
                {
                    System.Net.ServicePointManager.CertificatePolicy = new SmsMobile.TrustAllCertificatePolicy();
                }
                // Characters that code page kod cannot represent are replaced before sending, so
                // text must fit that code page.
                byte[] requestData = System.Text.Encoding.GetEncoding(kod).GetBytes(posting);
                req.AllowWriteStreamBuffering = true;
                req.ContentType = CType;
                System.IO.Stream requestStream = req.GetRequestStream();
                requestStream.Write(requestData, 0, requestData.Length);
                requestStream.Close();
            }
            catch (Exception e10)
            {
                // After a failure while writing the body, execution still goes on to GetResponse
                // below.
                System.Windows.Forms.MessageBox.Show(e10.Message.ToString());
            }
            try
            {
                System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();
                Encoding enc = System.Text.Encoding.GetEncoding(kod);
                System.IO.Stream myResponseStream = res.GetResponseStream();
                System.IO.StreamReader myStreamReader = new System.IO.StreamReader(myResponseStream, enc);
                char[] tmp = new char[256];
                int actual = myStreamReader.Read(tmp, 0, 256);
                while (actual > 0)
                {
                    // temp.SecretKey is never cleared here, so the bodies of repeated sends pile
                    // up. temp.rez is set to 1 on success and is not reset when a send fails.
                    temp.SecretKey = temp.SecretKey + new string(tmp, 0, actual);
                    actual = myStreamReader.Read(tmp, 0, 256);
                }
                myStreamReader.Close();
                res.Close();
                temp.rez = 1;
                return;
            }
            catch
            {
                // The catch takes every exception type, so a failed send shows only this message
                // and the caller learns of it through temp.rez alone.
                MessageBox.Show("Ошибка соединения с интернетом... Повторите отправку"); ;
            }
        }
        #endregion
    }
    #region Операторы

    public class Beeline
    {
        #region Beeline
        /// <summary>
        /// Soc returns headers along with the body, which is what lets the ASP.NET_SessionId cookie
        /// be cut out of the raw reply text.
        /// </summary>
        public Beeline()
        {
            Sender send = new Sender();
            string SiteText = "";
            temp.cookies = "";
            SiteText = send.Soc("www.beeline.ru", "/sms/index.wbp");
            //генерю фэйковый номер
            System.Random draw = new System.Random(); string sp = draw.Next(1, 256).ToString() + "." + draw.Next(1, 256).ToString() + "." +
                                              draw.Next(1, 256).ToString() + "." + draw.Next(1, 256).ToString();
            string page = "";
            // Without a session id, page stays empty and the cookie string begins with "; ".
            if (SiteText.LastIndexOf("ASP.NET_SessionId") > -1)
            {
                int i = SiteText.LastIndexOf("ASP.NET_SessionId");
                // The id is copied up to its first semicolon; if none follows, the index runs past
                // the end and throws.
                while (SiteText[i].ToString() != ";")
                {
                    page = page + SiteText[i++];
                }
            }
            //формируем куки
            temp.cookies = page + "; WEBTRENDS_ID=" + sp + "-997084016.30009554; WT_FPC=id=" + sp + "-997084016.30009554:lv=1245386147847:ss=1245386147847";
            // The picture is fetched only when Soc returned something, using compressed transfer
            // over plain HTTP.
            if (SiteText != "")
            {
                string pic = "http://www.beeline.ru/mamimg.aspx";
                temp.pic = send.GetPicture(pic, temp.cookies, 1, 0);
            }
        }
        /// <summary>
        /// temp.number needs at least 10 characters: "9031234567" gives prefix "903" and number
        /// "1234567". text is URL-encoded and Key is inserted as given.
        /// </summary>
        public Beeline(string Key, string text)
        {

            string num = temp.number[0].ToString() + temp.number[1].ToString() + temp.number[2].ToString();
            string num2 = "";
            for (int i = 3; i < 10; i++) num2 = num2 + temp.number[i].ToString();

            string URI = "http://www.beeline.ru/sms/index.wbp";
            Sender SSS = new Sender();
            // The encoded text fills two fields; x and y are sent as fixed values.
            string posting = "send=&smstext=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&smstoprefix=" + num + "&smsto=" + num2 + "&dirtysmstext=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&confirm_key=&confirmcode=" + Key + "&x=59&y=8";
            string CType = "application/x-www-form-urlencoded";
            // The page itself is sent as the Referer, with redirects followed and keep-alive on.
            SSS.PostToSite(URI, posting, temp.cookies, 1251, URI, 0, 0, CType, 0);
        }
        #endregion
    }
    public class MegaCentr
    {
        #region MegaCentr
        public MegaCentr()
        {
            Sender send = new Sender();
            string url = "http://www.megafoncenter.ru/center/sms_gate/";
            string SiteText = "";
            // temp.cookies is passed by ref, so a Set-Cookie from the page replaces it before the
            // parsing below.
            try { send.GetSite(url, ref temp.cookies, ref SiteText, 0); }
            catch (System.Net.WebException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            try
            {
                if (SiteText != "")
                {
                    int i = 0;
                    string str = "";
                    string a = "";
                    if (temp.cookies != "")
                    {
                        // Each part is copied from the last occurrence of its marker up to the
                        // next ';'. A part that ends the string with no ';' makes the index run
                        // past the end, and the catch below shows the error and leaves
                        // temp.cookies as GetSite set it.
                        if (temp.cookies.LastIndexOf("PHP") > -1)
                        {
                            i = temp.cookies.LastIndexOf("PHP");
                            while (temp.cookies[i].ToString() != ";")
                            {
                                a = a + temp.cookies[i++];
                            }
                        }
                        if (temp.cookies.LastIndexOf("uu") > -1)
                        {
                            i = temp.cookies.LastIndexOf("uu");
                            while (temp.cookies[i].ToString() != ";")
                            {
                                str = str + temp.cookies[i++];
                            }
                        }
                    }
                    // The uu part comes first, then the PHP part, then fixed tracking values. A
                    // missing part leaves an empty slot between the separators.
                    temp.cookies = str + "; " + a + "; __utmz=34819773.1244367575.1.1.utmccn=(direct)|utmcsr=(direct)|utmcmd=(none); __utma=34819773.1645289596.1244367575.1244490359.1244492694.6; __utmc=34819773; __utmb=34819773";
                    // temp.SecretKey2 keeps only the PHP session part, separate from the combined
                    // cookie string.
                    temp.SecretKey2 = a;
                }
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }

            try
            {
                string PicUrl = "http://www.megafoncenter.ru/info.php";
                // The picture is requested even when the page did not load, using whatever
                // temp.cookies holds.
                temp.pic = send.GetPicture(PicUrl, temp.cookies, 0, 0);
            }
            catch (System.Net.WebException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }
        public MegaCentr(string Key, string text)
        {

            string URI = "http://www.megafoncenter.ru/";
            string url = "http://www.megafoncenter.ru/center/sms_gate/";
            Sender SSS = new Sender();

            // The first three characters become the prefix after the encoded +7, and characters 3
            // to 9 the address. temp.number therefore needs at least 10 characters.
            string req1 = temp.number[0].ToString() + temp.number[1].ToString() + temp.number[2].ToString();
            string req2 = "";
            for (int i = 3; i < 10; i++) req2 = req2 + temp.number[i].ToString();

            string posting = "id=4993&action=submit&Prefix=%2B7" + req1 + "&Address=" + req2 + "&code=" + Key + "&Message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&Submit=%CE%F2%EF%F0%E0%E2%E8%F2%FC";
            string CType = "application/x-www-form-urlencoded";

            // The post goes to the site root with the gate page as Referer, and autoRed 1 turns
            // automatic redirects off.
            SSS.PostToSite(URI, posting, temp.cookies, 1251, url, 1, 0, CType, 0);
        }
        #endregion
    }
    public class MegaCentr1
    {
        #region MegaCentr1
        /// <summary>
        /// Unlike MegaCentr, the cookie string from GetSite is used as received, and the picture is
        /// fetched only when the page loaded.
        /// </summary>
        public MegaCentr1()
        {
            Sender send = new Sender();
            string url = "http://www.megafoncenter.ru/bel/sms_gate/";
            string SiteText = "";
            send.GetSite(url, ref temp.cookies, ref SiteText, 0);
            if (SiteText != "")
            {
                string PicUrl = "http://www.megafoncenter.ru/info.php";

                temp.pic = send.GetPicture(PicUrl, temp.cookies, 0, 0);

            }
        }
        public MegaCentr1(string Key, string text)
        {

            string URI = "http://www.megafoncenter.ru/";
            string url = "http://www.megafoncenter.ru/bel/sms_gate/";
            Sender SSS = new Sender();
            // The whole temp.number follows the encoded +7 without being split, so its length is
            // not checked here.
            string posting = "id=21058&action=submit&Address=%2B7" + temp.number + "&code=" + Key + "&Message=" + System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding(1251)) + "&Submit=%CE%F2%EF%F0%E0%E2%E8%F2%FC";
            string CType = "application/x-www-form-urlencoded";
            // Redirects are followed here, unlike the MegaCentr post.
            SSS.PostToSite(URI, posting, temp.cookies, 1251, url, 0, 0, CType, 0);
        }
        #endregion
    }
    #endregion
}
