/*
 * Drives the program's own classes end to end against a local gateway and checks what it receives.
 * The static constructor prepares a temporary folder with a version file matching temp.ver and an
 * empty outbox, then starts the gateway with that folder. Send runs the main form on a separate
 * STA thread, clicks the first menu item, supplies a code when temp.rez is 2, clicks again, and
 * returns only the outbox lines added during that call. The program keeps its state in temp's
 * static fields, so tests reset fields such as temp.oper, temp.update and temp.rez before acting.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SmsMobile.Stubs;
using Xunit;

// The program keeps its state in temp's static fields: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmsMobile.Tests
{
    /// <summary>
    /// The jobs through the program's own classes, against the gateway in stubs/ started here on
    /// 127.0.0.1:80. Needs http_proxy=http://127.0.0.1:80, the hosts entries of the two Soc hosts
    /// and a display with a window manager: see the README's test command.
    /// </summary>
    public class JobsTests
    {
        const string Text = "Привет & пока: 2+2=4, 100%";
        static readonly string folder = Path.Combine(Path.GetTempPath(), "smsmobile-tests");
        static readonly string outbox = Path.Combine(folder, "outbox.txt");

        /// <summary>
        /// Runs once, before the first test. Emptying the outbox lets Send count lines from a known
        /// start, and the gateway is started only after the version file it is given exists.
        /// </summary>
        static JobsTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "version.txt"), temp.ver);
            File.WriteAllText(outbox, "");
            Gateway.Start(folder);
        }

        [Fact]
        public void SearchOperator_names_the_operator_of_a_number()
        {
            // The pairs 9204999999 and 9205000000 sit one apart across the boundary between two
            // ranges. Unknown, empty and three-digit numbers all leave the name empty.
            Assert.Equal("Beeline", Search("9031234567"));
            Assert.Equal("MegaCentr", Search("9204999999"));
            Assert.Equal("MegaCentr1", Search("9205000000"));
            Assert.Equal("Tatin", Search("8553612345"));
            Assert.Equal("Velcom", Search("375291234567"));
            Assert.Equal("MtsBel", Search("375292234567"));
            Assert.Equal("", Search("8554012345"));
            Assert.Equal("", Search(""));
            Assert.Equal("", Search("903"));
            // A name already found is kept: the form clears it before each search.
            temp.oper = "Etc";
            new SearchOperator("9031234567");
            Assert.Equal("Etc", temp.oper);
        }

        /// <summary>
        /// Clears temp.oper first, because a name already found is kept and would otherwise carry
        /// over from the previous lookup.
        /// </summary>
        static string Search(string number)
        {
            temp.oper = "";
            new SearchOperator(number);
            return temp.oper;
        }

        [Fact]
        public void Version_reads_the_update_page()
        {
            string version = Path.Combine(folder, "version.txt");
            try
            {
                // temp.update is reset before each construction so the value checked comes from
                // that run alone. While version.txt matches temp.ver, 3 is expected and update.ver
                // in the working directory must end in " 1".
                temp.update = 0;
                new Version();
                Assert.Equal(3, temp.update);
                Assert.EndsWith(" 1", File.ReadAllText("update.ver").Trim());
                // With the version file emptied, the run must leave update at 0. Scan on a page
                // that holds no version also gives 0.
                File.WriteAllText(version, "");
                temp.update = 0;
                new Version();
                Assert.Equal(0, temp.update);
                Assert.Equal(0, new Version().Scan("<html><body>Not found</body></html>"));
            }
            finally
            {
                // Restores the version file so later tests see the same gateway state as the first
                // one.
                File.WriteAllText(version, temp.ver);
            }
        }

        [Fact]
        public void Requests_take_no_bad_certificate_and_no_refused_socket_as_a_page()
        {
            // A nonzero problem code with null arguments must be refused rather than passed.
            Assert.False(new TrustAllCertificatePolicy().CheckValidationResult(null, null, null, -2146762487));
            // Nothing listens on 127.0.0.2: the gateway takes 127.0.0.1 only.
            Assert.Equal("", new Sender().Soc("127.0.0.2", "/"));
        }

        [Theory]
        [InlineData("9031234567", "www.beeline.ru", "smstoprefix=903 smsto=1234567")]
        [InlineData("9201234567", "www.megafoncenter.ru", "Prefix=+7920 Address=1234567")]
        [InlineData("9205234567", "www.megafoncenter.ru", "Address=+79205234567")]
        [InlineData("9101234567", "www.mts.ru", "phone=9101234567")]
        [InlineData("9211234567", "www.megafonnw.ru", "number=9211234567")]
        [InlineData("9271234567", "www.megafonvolga.ru", "phone=79271234567")]
        [InlineData("9001234567", "www.tele2.ru", "msisdn=9001234567")]
        [InlineData("9020234567", "www.utel.ru", "to=9020234567")]
        [InlineData("9241234567", "www.megafondv.ru", "phone=9241234567")]
        [InlineData("9021234567", "www.bwc.ru", "number=89021234567")]
        [InlineData("9291234567", "www.megafonsz.ru", "addr=9291234567")]
        [InlineData("9022234567", "orenburg.smarts.ru", "phone=79022234567")]
        [InlineData("9023234567", "203.0.113.12", "To=9023234567")]
        [InlineData("9231234567", "megafonsib.ru", "tll=1234567")]
        [InlineData("9221234567", "megafonural.ru", "prefix=922 Addr=1234567")]
        [InlineData("9281234567", "www.megafonkavkaz.ru", "phone_number=9281234567")]
        [InlineData("995441234567", "www.aquafon.com", "number=1234567")]
        [InlineData("380681234567", "203.0.113.53", "num_pref=068 phone_num=1234567")]
        [InlineData("8553612345", "sms.tatincom.ru", "sKod=855 To=8553612345")]
        [InlineData("9251234567", "sms.megafonmoscow.ru", "prefix=7925 addr=1234567")]
        [InlineData("9024234567", "yargsm.ru", "phone=79024234567")]
        [InlineData("380501234567", "www.jeans.com.ua", "network1=UMC Phone1=1234567")]
        [InlineData("9025234567", "www.samara-gsm.ru", "phone=79025234567")]
        [InlineData("9026234567", "ivanovo.smarts.ru", "phone=79026234567")]
        [InlineData("9027234567", "www.penza-gsm.ru", "phone_prefix=7902723 phone_suffix=4567")]
        [InlineData("9028234567", "www.etk.ru", "to=9028234567")]
        [InlineData("9029234567", "ul.smarts.ru", "phone=79029234567")]
        [InlineData("9141234567", "www.ycc.ru", "prefix=791412 phone_number=34567")]
        [InlineData("9041234567", "sms.owap.biz", "phone=9041234567")]
        [InlineData("9581234567", "tatarstan.smarts.ru", "phone=79581234567")]
        [InlineData("9991234567", "www.sotel-ccb.ru", "number=1234567")]
        [InlineData("9011234567", "app.spb.skylink.ru", "phone=89011234567")]
        [InlineData("9145234567", "sms.kamchatka.ru", "Num2=9145234567")]
        [InlineData("9015234567", "www.skylink.ru", "ctl00$pageContent$TextBox2=9015234567")]
        [InlineData("9149234567", "icm.magadan.ru", "To=9149234567")]
        [InlineData("375291234567", "websms.velcom.by", "phone=1234567 num=114")]
        [InlineData("375331234567", "www.freesms.mts.by", "NDC=33 mobnum=1234567")]
        public void Send_job_posts_the_number_and_text(string number, string host, string sent)
        {
            string said;
            // The delegate returns the code the gateway holds for this host. A trailing tab is
            // appended so every field, including the last, is bounded by tabs on both sides.
            string line = Assert.Single(Send(number, delegate { return Gateway.Code(host); }, out said)) + "\t";
            Assert.StartsWith(host + "\t", line);
            // Each space-separated name=value pair must appear as a whole tab-delimited field. For
            // example, "to=9028234567" would not match inside "phone_to=9028234567".
            foreach (string field in sent.Split(' ')) Assert.Contains("\t" + field + "\t", line);
            Assert.Contains("=" + Text + "\t", line);
            Assert.Equal("Сообщение отправлено", said);
        }

        [Fact]
        public void Send_job_with_a_wrong_code_is_refused()
        {
            string said;
            // A wrong code must leave the outbox unchanged and set temp.rez to 1.
            Assert.Empty(Send("9028234567", delegate { return "wrong"; }, out said));
            Assert.Equal(1, temp.rez);
        }

        [Fact]
        public void Send_job_with_an_unknown_number_says_so()
        {
            string said;
            // The unknown number must leave temp.rez at 0, so Send skips the code step and never
            // calls the delegate.
            temp.rez = 0;
            Assert.Empty(Send("8554012345", delegate { return "wrong"; }, out said));
            Assert.Equal("Оператор не найден", said);
            Assert.Equal(0, temp.rez);
        }

        /// <summary>
        /// Sends through the main form as a user does: number and text, send, the code, send.
        /// Returns the lines that the outbox gained, and what the form said last.
        /// </summary>
        static string[] Send(string number, Func<string> code, out string said)
        {
            // Only lines past this count are returned, so earlier tests' output in the shared
            // outbox is ignored.
            int before = File.ReadAllLines(outbox).Length;
            // As in a program just started, no earlier request has set the certificate policy.
            System.Net.ServicePointManager.CertificatePolicy = null;
            // Filled on the form's thread and read after Join. A failure inside the form then
            // surfaces as an assertion on the test thread rather than being lost.
            Exception error = null;
            string label = null;
            Thread ui = new Thread(delegate ()
            {
                try
                {
                    // The form is disposed after label4 is read, so each send starts from a new
                    // form.
                    using (main form = new main())
                    {
                        form.Show();
                        form.Controls["textBox1"].Text = number;
                        form.Controls["textBox2"].Text = Text;
                        // The first click posts the number and text. temp.rez equal to 2
                        // afterwards means a code is requested and a second click sends it.
                        form.Menu.MenuItems[0].PerformClick();
                        if (temp.rez == 2)
                        {
                            form.Controls["textBox3"].Text = code();
                            form.Menu.MenuItems[0].PerformClick();
                        }
                        label = form.Controls["label4"].Text;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // A background thread that hangs past the timeout cannot keep the test process alive.
            ui.IsBackground = true;
            // Windows Forms needs a single-threaded apartment on the thread that creates the form.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(60)), "the form did not finish");
            Assert.Null(error);
            said = label;
            return File.ReadAllLines(outbox).Skip(before).ToArray();
        }
    }
}
