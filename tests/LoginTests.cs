/*
 * Drives the login form on its own UI thread through Ui and checks what a login leaves behind: the
 * fields of safs_config.xml and ctrl.xml in the program folder, the user settings, and the message
 * boxes Ui records. The constructor calls Ui.Reset, so each test starts from the source copies of
 * both XML files and from default settings. LogIn types a user, a fixed password and the remember
 * choice, then clicks OK. The tests vary the account, the working folder and how the server
 * answers, then read the files, settings and recorded messages. Tests that stop or replace the
 * server restart it in a finally block, so later tests find it running.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace DocListUploader.Tests
{
    // The login window: jobs 1 to 6 of shared/JOBS.md and the rules they rest on.
    public class LoginTests
    {
        /// <summary>
        /// The configuration in the program folder, which the form reads to fill its fields and
        /// which a successful login rewrites.
        /// </summary>
        static readonly string SafsPath = Path.Combine(Ui.Dir, "safs_config.xml");

        public LoginTests()
        {
            // xUnit builds a new instance for every test, so this Reset runs before each one and
            // restores files, settings, recorded messages and the mail baseline.
            Ui.Reset();
        }

        static XElement Safs()
        {
            // Reloads the file on every call so each read sees what is on disk now, then returns
            // the root's first child, where the user, pass and customer fields sit.
            return XDocument.Load(SafsPath).Root.Elements().First();
        }

        static void LogIn(string user, bool remember)
        {
            // Ui.Run blocks until the form's thread ends, so the whole login, including any
            // message boxes the watcher closes, is over before LogIn returns.
            Ui.Run(() => new frmLogin(), f =>
            {
                Ui.Field<TextBox>(f, "txtUserName").Text = user;
                // The password is always the same, so tests can check whether it was saved.
                Ui.Field<TextBox>(f, "txtPassword").Text = "secret";
                Ui.Field<CheckBox>(f, "chkRemPass").Checked = remember;
                // Click calls OnClick by reflection, so the OK handler runs at once on the form's
                // own thread.
                Ui.Click(f, "btnOK");
            });
        }

        [Fact]
        public void Start_fills_user_and_password_from_safs_config()
        {
            // The test relies on the reset copy holding empty user and pass elements; if they were
            // not there, Replace would change nothing and the asserts would fail.
            File.WriteAllText(SafsPath, File.ReadAllText(SafsPath).Replace("<user></user>", "<user>ann@customer.example</user>").Replace("<pass></pass>", "<pass>pw1</pass>"));
            Ui.Run(() => new frmLogin(), f =>
            {
                Assert.Equal("ann@customer.example", Ui.Field<TextBox>(f, "txtUserName").Text);
                Assert.Equal("pw1", Ui.Field<TextBox>(f, "txtPassword").Text);
            });
        }

        [Fact]
        public void A_known_account_fills_the_files_and_settings_then_the_trial_check_refuses()
        {
            // Read before logging in, because the login is expected to copy this server count into
            // both SM_Int and Entitle_Int.
            string used = Ui.HoursUsed();
            LogIn("user@customer.example", true);

            var safs = Safs();
            Assert.Equal("user@customer.example", safs.Element("user").Value);
            Assert.Equal("secret", safs.Element("pass").Value);
            Assert.Equal("user@customer.example", safs.Element("email").Value);
            Assert.Equal("1001", safs.Element("customer_id").Value);
            Assert.Equal("Springfield", safs.Element("town").Value);
            Assert.Equal("Lincolnshire", safs.Element("county").Value);
            // The login must also have written a non-empty models value into ctrl.xml.
            Assert.NotEqual("", XDocument.Load(Path.Combine(Ui.Dir, "ctrl.xml")).Root.Elements().First().Element("models").Value);
            Assert.Equal(used, Properties.Settings.Default.SM_Int);
            Assert.Equal(used, Properties.Settings.Default.Entitle_Int);
            Assert.True(Properties.Settings.Default.rem_pass);
            // A known account reaches the trial check, whose refusal shows as a box captioned with
            // this resource text.
            Assert.NotNull(Ui.Said(Ui.Text("strMessage_Trial_Expired_5_5")));
        }

        [Fact]
        public void A_login_started_from_another_folder_reads_the_customer_data_it_downloaded()
        {
            // Logs in from a fresh temporary folder, so any path the login resolves against the
            // working folder would land there; the finally puts the folder back even if the login
            // throws.
            string away = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(away);
            Directory.SetCurrentDirectory(away);
            try
            {
                LogIn("user@customer.example", true);
            }
            finally
            {
                Directory.SetCurrentDirectory(Ui.Dir);
            }

            Assert.Equal("1001", Safs().Element("customer_id").Value);
            Assert.NotNull(Ui.Said(Ui.Text("strMessage_Trial_Expired_5_5")));
            // Nothing may be written to the working folder: the downloaded file has to go beside
            // the program.
            Assert.False(File.Exists(Path.Combine(away, "web_safs_config.xml")));
        }

        [Fact]
        public void The_password_is_kept_only_when_remember_password_is_ticked()
        {
            // With remember unticked the user is still saved, but pass is written empty and
            // rem_pass ends false.
            LogIn("user@customer.example", false);

            Assert.Equal("user@customer.example", Safs().Element("user").Value);
            Assert.Equal("", Safs().Element("pass").Value);
            Assert.False(Properties.Settings.Default.rem_pass);
        }

        [Fact]
        public void An_unknown_account_gets_the_invalid_account_message_and_the_files_stay()
        {
            // Fills in a known account first, so the test can check that a refused login leaves
            // the file unchanged, byte for byte.
            Ui.Account("user@customer.example", "1001");
            string before = File.ReadAllText(SafsPath);
            LogIn("nobody@customer.example", true);

            // Ui records each box as caption, a bar, then text, so the match is on the text after
            // the bar.
            Assert.Contains(Ui.Messages, m => m.EndsWith("|" + Ui.Text("strMessage_Invalid_Accn_1_1")));
            Assert.Equal(before, File.ReadAllText(SafsPath));
            // A refused account never reaches the trial check.
            Assert.Null(Ui.Said(Ui.Text("strMessage_Trial_Expired_5_5")));
        }

        [Fact]
        public void With_the_server_down_the_error_message_names_the_failure()
        {
            // Stops the server so the connection fails; the finally restarts it even when LogIn
            // throws.
            Ui.Server(false);
            try
            {
                LogIn("user@customer.example", true);
            }
            finally
            {
                Ui.Server(true);
            }

            Assert.Contains(Ui.Messages, m => m.Contains("Connect"));
            // The user element stays as empty as Reset left it.
            Assert.Equal("", Safs().Element("user").Value);
        }

        [Fact]
        public void An_answer_of_neither_31_nor_74_bytes_is_retried_with_the_attempts_counted()
        {
            // Saved true first, so the test can see the failed login clear it.
            Properties.Settings.Default.rem_auto_min = true;
            Properties.Settings.Default.Save();
            Ui.Server(false);
            // Each retry keeps its unclosed response, which Mono counts against the connection limit.
            var vendor = ServicePointManager.FindServicePoint(new Uri("http://www.vendor.example/"));
            vendor.ConnectionLimit = 10;
            var listener = new HttpListener();
            // The usual server is stopped above, so this listener can take port 80 for every host
            // name the login asks.
            listener.Prefixes.Add("http://*:80/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // Answers 1 to 4 carry an empty body and every later one 74 zero bytes; the
                    // test expects three retry messages, then the invalid-account box.
                    for (int n = 1; ; n++)
                    {
                        var response = listener.GetContext().Response;
                        byte[] body = new byte[n < 5 ? 0 : 74];
                        response.OutputStream.Write(body, 0, body.Length);
                        response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            try
            {
                LogIn("user@customer.example", true);
            }
            finally
            {
                // Closes the listener, puts the connection limit back to 2 and restarts the usual
                // server.
                listener.Close();
                vendor.ConnectionLimit = 2;
                Ui.Server(true);
            }

            var retries = Ui.Messages.Where(m => m.StartsWith(Ui.Text("strMessage_Retry_Login_5_6") + "|")).ToList();
            Assert.Equal(3, retries.Count);
            // The third retry message must name attempt 4.
            Assert.Contains(Ui.Text("strMessage_Retry_Login_3_6") + 4 + Ui.Text("strMessage_Retry_Login_4_6"), retries[2]);
            Assert.Contains(Ui.Messages, m => m.EndsWith("|" + Ui.Text("strMessage_Invalid_Accn_1_1")));
            // A login that gives up clears both remember settings.
            Assert.False(Properties.Settings.Default.rem_auto_min);
            Assert.False(Properties.Settings.Default.rem_pass);
        }

        [Fact]
        public void Cancel_ends_the_program()
        {
            frmLogin login = null;
            // The closure keeps the form, so the test can check after the thread ends that it was
            // disposed.
            Ui.Run(() => login = new frmLogin(), f => Ui.Click(f, "btnCancel"));

            Assert.True(login.IsDisposed);
        }

        [Fact]
        public void The_remember_boxes_save_their_settings_and_a_new_run_keeps_them()
        {
            // From a first run's defaults: Mono loses on Save what nothing read or set since loading.
            string runner = Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location) + "_";
            // Deletes only this runner's user.config, found by a folder name that starts with the
            // entry assembly's file name and an underscore.
            foreach (var file in Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories))
                if (Path.GetFileName(Path.GetDirectoryName(file)).StartsWith(runner)) File.Delete(file);
            // Reload then gives the in-memory settings their defaults.
            Properties.Settings.Default.Reload();
            Ui.Run(() => new frmLogin(), f =>
            {
                Ui.Field<CheckBox>(f, "chkRemAutoMin").Checked = true;
                Ui.Field<CheckBox>(f, "chkRemPass").Checked = true;
                // Ticking a box changes its setting at once, before the form closes.
                Assert.True(Properties.Settings.Default.rem_auto_min);
                Assert.True(Properties.Settings.Default.rem_pass);
                Ui.Field<CheckBox>(f, "chkRemPass").Checked = false;
            });

            // Reload re-reads the saved file, so the asserts below see what was saved rather than
            // what was in memory.
            Properties.Settings.Default.Reload();
            Assert.True(Properties.Settings.Default.rem_auto_min);
            Assert.False(Properties.Settings.Default.rem_pass);
            // A setting the form never touched must also survive the save with its value 01.
            Assert.Equal("01", Properties.Settings.Default.Scan_Update_Hours);
        }
    }
}
