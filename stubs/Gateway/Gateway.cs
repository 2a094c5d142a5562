// Stand-in for the operators' web-SMS sites and the update site (http://updates.example/version.html),
// which can't be reached from here. It listens on 127.0.0.1 port 80 only: as the HTTP proxy that the
// program's requests go through (absolute-URI requests, and CONNECT for the https operators, ended
// here with a self-signed certificate for the hosts below, made at start with openssl and put in this
// user's Mono trust store), and as the plain web server that Sender.Soc connects to (Host header).
// Pages carry fresh cookies and keys and go gzip-compressed to a client that accepts it, each picture
// draws a new code, a post is accepted when one of its values is the host's current code (or the
// host draws no pictures) and is then added as one line to outbox.txt. It contacts no other address.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace SmsMobile.Stubs
{
    public static class Gateway
    {
        // host: picture marker (null where the host draws no pictures), page ({0} a fresh number,
        // {1} a fresh base64 key), page cookie, picture cookie.
        static readonly Dictionary<string, string[]> Hosts = new Dictionary<string, string[]>
        {
            { "www.beeline.ru", new[] { "/mamimg.aspx", "<form action=\"/sms/index.wbp\"><img src=\"/mamimg.aspx\"></form>", "ASP.NET_SessionId={0}; path=/", null } },
            { "www.megafoncenter.ru", new[] { "/info.php", "<img src=\"/info.php\">", "PHPSESSID={0}; uu={0}; path=/", null } },
            { "www.mts.ru", new[] { "/sms/img.php", "<img src=\"/sms/img.php?id={0}\">", null, null } },
            { "www.megafonnw.ru", new[] { "/sms/code.php", "<img src=\"/sms/code.php?key={0}\">", null, null } },
            { "www.megafonvolga.ru", new[] { "/sms/kod.php", "<img src=\"/sms/kod.php?id={0}\">", null, null } },
            { "www.tele2.ru", new[] { "/sms/captcha.php", "<img src=\"/sms/captcha.php?id={0}\">", null, null } },
            { "www.utel.ru", new[] { "/sms/pic.php", "<img src=\"/sms/pic.php?id={0}\">", null, null } },
            { "www.megafondv.ru", new[] { "/sms/image.php", "<img src=\"/sms/image.php?id={0}\">", null, null } },
            { "www.bwc.ru", new[] { "/sms/num.php", "<img src=\"/sms/num.php?id={0}\">", null, null } },
            { "www.megafonsz.ru", new[] { "/sms/antibot.php", "<img src=\"/sms/antibot.php?id={0}\">", null, null } },
            { "orenburg.smarts.ru", new[] { "/captcha.php", "<img src=\"/captcha.php?sid={0}\">", null, null } },
            { "203.0.113.12", new[] { "sms_show_antispam_image", "<img src=\"cgi.exe?function=sms_show_antispam_image&ImageNumber={0}\"><input name=\"textTableRecordId\" type=\"hidden\" value=\"{0}\">", null, null } },
            { "megafonsib.ru", new[] { "antirobot/", "<img src=\"antirobot/index.php?smscode={0}\">", null, null } },
            { "megafonural.ru", new[] { "/images/sms/sms.gif", "<img src=\"/images/sms/sms.gif?cc={0}\">", null, null } },
            { "www.megafonkavkaz.ru", new[] { "svg-images/", "<img src=\"svg-images/{0}.png\">", null, null } },
            { "www.aquafon.com", new[] { "/_captcha/", "<img src=\"/_captcha/{0}.png\">", "aquafon_user={0}; path=/", null } },
            { "203.0.113.53", new[] { "/cap.php", "<img src=\"/cap.php\">", null, null } },
            { "sms.tatincom.ru", new[] { null, "", null, null } },
            { "sms.megafonmoscow.ru", new[] { "/image.phtml", "<img src=\"/image.phtml?code={0}\">", null, null } },
            { "yargsm.ru", new[] { "/images/numbers/", "<img src=\"/images/numbers/{0}.gif\">", null, null } },
            { "www.jeans.com.ua", new[] { "/misc/sms_img.php", "<img src=\"/misc/sms_img.php\">", "JEANS={0}; path=/", null } },
            { "www.samara-gsm.ru", new[] { null, "", null, null } },
            { "ivanovo.smarts.ru", new[] { null, "", null, null } },
            { "www.penza-gsm.ru", new[] { "/cgi-bin/img.pl", "<img src=\"/cgi-bin/img.pl?key_id={0}\"><input name=\"digest\" value=\"{1}\">", null, null } },
            { "www.etk.ru", new[] { "/pictures/etc_captchas/", "<img src=\"/pictures/etc_captchas/{0}.png\">", null, null } },
            { "ul.smarts.ru", new[] { null, "", null, null } },
            { "www.ycc.ru", new[] { "/i/sms/sms.php", "<img src=\"/i/sms/sms.php?cc={0}\">", null, "MOTIV={0}; path=/" } },
            { "sms.owap.biz", new[] { "img.php", "<form action=\"/ncc/index.php?sid={0}\"><img src=\"img.php?sid={0}\"></form>", null, null } },
            { "tatarstan.smarts.ru", new[] { null, "", null, null } },
            { "www.sotel-ccb.ru", new[] { "imgsms.php", "<img src=\"imgsms.php?id={0}\">", null, null } },
            { "app.spb.skylink.ru", new[] { "code_image=", "<img src=\"?code_image={0}\">", "JSESSIONID={0}; path=/", null } },
            { "sms.kamchatka.ru", new[] { "site_checkpic", "<img src=\"/?page=site_checkpic&t={0}\">", null, null } },
            { "www.skylink.ru", new[] { "img_gen.ashx", "<input id=\"__VIEWSTATE\" value=\"{1}\"><input id=\"__EVENTVALIDATION\" value=\"{1}{0}\"><img src=\"img_gen.ashx?text={0}\">", "ASP.NET_SessionId={0}; path=/", null } },
            { "icm.magadan.ru", new[] { "sms_show_antispam_image", "<img src=\"cgi.exe?function=sms_show_antispam_image&ImageNumber={0}\"><input name=\"textTableRecordId\" type=\"hidden\" value=\"{0}\">", null, null } },
            { "websms.velcom.by", new[] { "/sitehtml/killbot.php", "<img src=\"/sitehtml/killbot.php\">", null, null } },
            { "www.freesms.mts.by", new[] { "sms_show_antispam_image", "<img src=\"cgi.exe?function=sms_show_antispam_image&ImageNumber={0}\"><input name=\"textTableRecordId\" type=\"hidden\" value=\"{0}\">", null, null } },
        };
        static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        static readonly Random random = new Random();
        static string folder;
        static X509Certificate2 certificate;
        [ThreadStatic] static bool gzip;

        /// <summary>Args: the folder of version.txt and outbox.txt (default: stubs).</summary>
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "stubs");
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string dir)
        {
            folder = dir;
            certificate = MakeCertificate();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 80);
            listener.Start();
            Console.WriteLine("gateway: 127.0.0.1:80, outbox " + Path.Combine(folder, "outbox.txt"));
            Thread accept = new Thread(delegate ()
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(delegate () { Serve(client); }) { IsBackground = true }.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
        }

        /// <summary>The code that the host's last picture shows, or null.</summary>
        public static string Code(string host)
        {
            lock (codes) return codes.ContainsKey(host) ? codes[host] : null;
        }

        static X509Certificate2 MakeCertificate()
        {
            string dir = Path.Combine(Path.GetTempPath(), "smsmobile-gateway");
            Directory.CreateDirectory(dir);
            string key = Path.Combine(dir, "key.pem"), cert = Path.Combine(dir, "cert.pem"), p12 = Path.Combine(dir, "cert.p12");
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=stand-in -addext subjectAltName=DNS:" +
                string.Join(",DNS:", Hosts.Keys) + " -keyout " + key + " -out " + cert);
            OpenSsl("pkcs12 -export -passout pass:stand-in -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -in " + cert + " -inkey " + key + " -out " + p12);
            // Mono's TLS reads the user's trusted roots from this folder, one file per subject hash.
            string trust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust");
            Directory.CreateDirectory(trust);
            File.Copy(cert, Path.Combine(trust, OpenSsl("x509 -noout -subject_hash -in " + cert).Trim() + ".0"), true);
            return new X509Certificate2(p12, "stand-in");
        }

        static string OpenSsl(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("openssl", arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process p = Process.Start(info);
            string output = p.StandardOutput.ReadToEnd();
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new Exception("openssl " + arguments);
            return output;
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream s = client.GetStream();
                    string tunnel = null;
                    while (true)
                    {
                        string line = ReadLine(s);
                        if (string.IsNullOrEmpty(line)) return;
                        Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        for (string h = ReadLine(s); !string.IsNullOrEmpty(h); h = ReadLine(s))
                            headers[h.Substring(0, h.IndexOf(':'))] = h.Substring(h.IndexOf(':') + 1).Trim();
                        string[] parts = line.Split(' ');
                        string method = parts[0], target = parts[1], host;
                        if (method == "CONNECT")
                        {
                            tunnel = target.Split(':')[0];
                            Write(s, "HTTP/1.1 200 Connection established\r\n\r\n", null);
                            SslStream ssl = new SslStream(s);
                            ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                            s = ssl;
                            continue;
                        }
                        if (target.StartsWith("http://"))
                        {
                            int slash = target.IndexOf('/', 7);
                            host = slash < 0 ? target.Substring(7) : target.Substring(7, slash - 7);
                            target = slash < 0 ? "/" : target.Substring(slash);
                        }
                        else host = tunnel ?? headers["Host"];
                        host = host.Split(':')[0];
                        if (headers.ContainsKey("Expect")) Write(s, "HTTP/1.1 100 Continue\r\n\r\n", null);
                        byte[] body = new byte[headers.ContainsKey("Content-Length") ? int.Parse(headers["Content-Length"]) : 0];
                        for (int read = 0; read < body.Length; )
                        {
                            int n = s.Read(body, read, body.Length - read);
                            if (n <= 0) return;
                            read += n;
                        }
                        gzip = headers.ContainsKey("Accept-Encoding") && headers["Accept-Encoding"].Contains("gzip");
                        bool close = headers.ContainsKey("Connection") && headers["Connection"].ToLower() == "close";
                        Answer(s, method, host, target, body, close);
                        if (close) return;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (AuthenticationException) { }
        }

        static void Answer(Stream s, string method, string host, string target, byte[] body, bool close)
        {
            string[] spec;
            string token;
            lock (random) token = random.Next(10000000, 99999999).ToString();
            if (host == "updates.example" && target == "/version.html")
            {
                string version = File.ReadAllText(Path.Combine(folder, "version.txt")).Trim();
                Page(s, version == "" ? "" : "<a title=\"Last:" + version + "\">", null, close);
            }
            else if (!Hosts.TryGetValue(host, out spec)) Reply(s, "404 Not Found", "text/html", new byte[0], null, close);
            else if (method == "POST") Post(s, host, spec[0] == null, body, close);
            else if (spec[0] != null && target.Contains(spec[0]))
            {
                string code = "";
                lock (random) for (int i = 0; i < 5; i++) code += "23456789abcdefghkmnpqrstuvwxyz"[random.Next(30)];
                lock (codes) codes[host] = code;
                Console.WriteLine("picture " + host + " " + code);
                Reply(s, "200 OK", "image/png", Picture(code), spec[3] == null ? null : string.Format(spec[3], token), close);
            }
            else
            {
                byte[] key = new byte[12];
                lock (random) random.NextBytes(key);
                string page = "<html><body>" + string.Format(spec[1], token, Convert.ToBase64String(key)) + "</body></html>";
                Page(s, page, string.Format(spec[2] ?? "PHPSESSID={0}; path=/", token), close);
            }
        }

        static void Post(Stream s, string host, bool noPictures, byte[] body, bool close)
        {
            string line = host;
            bool accepted = noPictures;
            string code = Code(host);
            foreach (string pair in Encoding.GetEncoding(28591).GetString(body).Split('&'))
            {
                int eq = pair.IndexOf('=');
                string name = Text(eq < 0 ? pair : pair.Substring(0, eq)), value = eq < 0 ? "" : Text(pair.Substring(eq + 1));
                if (code != null && value == code) accepted = true;
                line += "\t" + name + "=" + value.Replace("\r", "").Replace("\n", " ");
            }
            if (accepted)
            {
                lock (codes)
                {
                    codes.Remove(host);
                    File.AppendAllText(Path.Combine(folder, "outbox.txt"), line + "\n", new UTF8Encoding(false));
                }
                Console.WriteLine("post " + line);
                Page(s, "<html><body>Сообщение отправлено</body></html>", null, close);
            }
            else
            {
                Console.WriteLine("refused " + host + ": wrong code");
                Page(s, "<html><body>Неверный код с картинки, сообщение не отправлено</body></html>", null, close);
            }
        }

        /// <summary>Percent-decodes a form value to bytes, then reads them as UTF-8 or else windows-1251.</summary>
        static string Text(string raw)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < raw.Length; i++)
            {
                if (raw[i] == '+') bytes.Add((byte)' ');
                else if (raw[i] == '%' && i + 2 < raw.Length && Uri.IsHexDigit(raw[i + 1]) && Uri.IsHexDigit(raw[i + 2]))
                {
                    bytes.Add(Convert.ToByte(raw.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.Add((byte)raw[i]);
            }
            try { return new UTF8Encoding(false, true).GetString(bytes.ToArray()); }
            catch (ArgumentException) { return Encoding.GetEncoding(1251).GetString(bytes.ToArray()); }
        }

        static byte[] Picture(string code)
        {
            using (Bitmap bitmap = new Bitmap(120, 40))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold))
            using (MemoryStream png = new MemoryStream())
            {
                g.Clear(Color.White);
                lock (random) for (int i = 0; i < 6; i++)
                    g.DrawLine(Pens.Gray, random.Next(120), random.Next(40), random.Next(120), random.Next(40));
                g.DrawString(code, font, Brushes.DarkBlue, 8, 5);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        static void Page(Stream s, string page, string cookie, bool close)
        {
            Reply(s, "200 OK", "text/html; charset=utf-8", Encoding.UTF8.GetBytes(page), cookie, close);
        }

        static void Reply(Stream s, string status, string type, byte[] body, string cookie, bool close)
        {
            bool pack = gzip && type.StartsWith("text/html");
            if (pack)
            {
                MemoryStream packed = new MemoryStream();
                using (GZipStream g = new GZipStream(packed, CompressionMode.Compress)) g.Write(body, 0, body.Length);
                body = packed.ToArray();
            }
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + (pack ? "\r\nContent-Encoding: gzip" : "") + "\r\nContent-Length: " + body.Length +
                (cookie == null ? "" : "\r\nSet-Cookie: " + cookie) + (close ? "\r\nConnection: close" : "") + "\r\n\r\n";
            Write(s, head, body);
        }

        static void Write(Stream s, string head, byte[] body)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            s.Write(bytes, 0, bytes.Length);
            if (body != null) s.Write(body, 0, body.Length);
            s.Flush();
        }

        static string ReadLine(Stream s)
        {
            StringBuilder line = new StringBuilder();
            for (int b = s.ReadByte(); b != '\n'; b = s.ReadByte())
            {
                if (b < 0) return line.Length == 0 ? null : line.ToString();
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }
    }
}
