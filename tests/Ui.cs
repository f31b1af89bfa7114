/*
 * Shared helpers for the test classes: Run shows a form on a new STA thread with Application.Run
 * and performs the test's actions once it is shown, while a timer thread checks the open forms
 * every 100 ms, records balloons and message boxes, closes the boxes and passes other modal
 * dialogs to OnDialog. Field, Call and Click reach private members by reflection, so tests drive
 * controls without input. Reset restores settings, both XML files and the recorded lists and
 * snapshots the mail folder. Sql, HoursUsed, NewMail and Server work with the local web server and
 * mail folder under stubs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DocListUploader.Tests
{
    // Runs the program's forms on their own STA thread the way the program shows them, records and
    // closes the message boxes they raise, and puts files, settings and the stand-in back.
    public static class Ui
    {
        /// <summary>
        /// The folder of the running test executable, where the program's files are expected.
        /// </summary>
        public static readonly string Dir = Application.StartupPath;
        /// <summary>
        /// Walks up parent folders until one holds stubs/start-server.sh.
        /// </summary>
        public static readonly string Repo = FindRepo(Dir);
        public static readonly string Mail = Path.Combine(Repo, "stubs", "mail");
        /// <summary>
        /// The source copies, read once on first use of the class, which Reset writes back before
        /// every test.
        /// </summary>
        static readonly string Safs = File.ReadAllText(Path.Combine(Repo, "src", "safs_config.xml"));
        static readonly string Ctrl = File.ReadAllText(Path.Combine(Repo, "src", "ctrl.xml"));
        /// <summary>
        /// Each entry is caption|text; the list is also the lock for both lists, because the
        /// watcher thread adds while tests read.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<string> Balloons = new List<string>();
        /// <summary>
        /// Set by a test for its next modal dialog: true from the handler clears it, false keeps it
        /// for the next round.
        /// </summary>
        public static Func<Form, bool> OnDialog;
        /// <summary>
        /// Expected texts come from the program's own resources, so the tests follow any change to
        /// the wording.
        /// </summary>
        static readonly System.Resources.ResourceManager Strings = new System.Resources.ResourceManager("DocListUploader.WinFormStrings", typeof(frmLogin).Assembly);

        public static string Text(string name)
        {
            return Strings.GetString(name);
        }

        static string FindRepo(string dir)
        {
            while (!File.Exists(Path.Combine(dir, "stubs", "start-server.sh"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static void Reset()
        {
            // Mono's Settings.Reset saves the old values back, so each setting is set to its default.
            foreach (System.Configuration.SettingsProperty p in Properties.Settings.Default.Properties)
                Properties.Settings.Default[p.Name] = System.ComponentModel.TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString((string)p.DefaultValue);
            // Save writes the defaults, and Reload re-reads them so memory matches disk.
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
            File.WriteAllText(Path.Combine(Dir, "safs_config.xml"), Safs);
            File.WriteAllText(Path.Combine(Dir, "ctrl.xml"), Ctrl);
            foreach (var d in new[] { "Logs", "ScanJobs" })
                if (Directory.Exists(Path.Combine(Dir, d))) Directory.Delete(Path.Combine(Dir, d), true);
            lock (Messages) { Messages.Clear(); Balloons.Clear(); }
            OnDialog = null;
            // Snapshot of the mail files now, so NewMail returns only mail that arrives after
            // this.
            MailSeen = MailFiles();
        }

        public static void Account(string email, string customerId)
        {
            // Fills the empty email and customer_id elements of the source copy and overwrites the
            // file each call; other fields stay as in the source.
            var safs = Safs.Replace("<email></email>", "<email>" + email + "</email>")
                .Replace("<customer_id></customer_id>", "<customer_id>" + customerId + "</customer_id>");
            File.WriteAllText(Path.Combine(Dir, "safs_config.xml"), safs);
        }

        /// <summary>
        /// Started on first use of the class; fires after 100 ms, then every 100 ms.
        /// </summary>
        static readonly System.Threading.Timer Watcher = new System.Threading.Timer(Watch, null, 100, 100);

        // Every 100 ms, on a thread of its own: records tray balloons, closes message boxes on their
        // own thread and hands other modal dialogs to OnDialog.
        static void Watch(object state)
        {
            // Skips a round while the previous one still runs, so no form is handled by two rounds
            // at once.
            if (!Monitor.TryEnter(Watcher)) return;
            try
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    string kind = f.GetType().Name;
                    // A Tag marks a form already handled; forms without a handle yet are left for
                    // a later round.
                    if (f.Tag != null || f.IsDisposed || !f.IsHandleCreated) continue;
                    if (kind == "BalloonWindow")
                    {
                        f.Tag = "seen";
                        // Reads the balloon window's private title and text fields by reflection.
                        lock (Messages) Balloons.Add(Field<string>(f, "title") + "|" + Field<string>(f, "text"));
                    }
                    else if (kind == "MessageBoxForm" || kind == "ThreadExceptionDialog")
                    {
                        f.Tag = "seen";
                        // An exception dialog is recorded with its caption only.
                        lock (Messages) Messages.Add(f.Text + "|" + (kind == "MessageBoxForm" ? Field<string>(f, "msgbox_text") : ""));
                        // Close is posted to the form's own thread, since a form is closed from
                        // the thread that owns it.
                        f.BeginInvoke((MethodInvoker)f.Close);
                    }
                    else if (f.Modal && f.Visible && OnDialog != null)
                    {
                        var handle = OnDialog;
                        // Runs the handler on the dialog's thread only if OnDialog has not changed
                        // by then. No Tag is set, so a dialog the handler declines is offered
                        // again next round.
                        f.BeginInvoke((MethodInvoker)(() => { if (OnDialog == handle && handle(f)) OnDialog = null; }));
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // the list of forms changed under the loop: the next round sees it
            }
            finally
            {
                Monitor.Exit(Watcher);
            }
        }

        // Shows the form with Application.Run on a new STA thread and runs act once it is shown.
        public static void Run<T>(Func<T> create, Action<T> act) where T : Form
        {
            // Set on the form's thread and read here only after Join.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    T form = create();
                    // Shown fires once the form is visible and its message loop is running, so act
                    // can click and wait.
                    form.Shown += (s, e) =>
                    {
                        try { act(form); }
                        catch (Exception ex) { error = ex; }
                        // Closing the form ends Application.Run and the thread, whether act passed
                        // or failed.
                        if (!form.IsDisposed) form.Close();
                    };
                    Application.Run(form);
                }
                catch (Exception ex) { error = error ?? ex; }
            });
            // Windows Forms and its dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Allows 180000 ms, three minutes, for the form to close.
            if (!thread.Join(180000)) throw new TimeoutException("the form did not close");
            // Rethrows on the test's thread, with the form's exception as the inner one.
            if (error != null) throw new Exception("in the form: " + error.Message, error);
        }

        // Lets the form's own thread run its messages until the condition holds.
        public static bool WaitFor(Func<bool> condition, int ms = 20000)
        {
            var watch = Stopwatch.StartNew();
            // Called from act, this runs on the form's thread, so DoEvents lets that thread handle
            // its messages between checks; the condition is checked at least once.
            while (!condition())
            {
                // Gives up and returns false after ms, 20000 by default.
                if (watch.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        public static T Field<T>(object o, string name)
        {
            // Walks up the base types, because GetField on a derived type does not return a base
            // class's private fields.
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            // No type in the chain has the field.
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
            }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static void Click(object form, string control)
        {
            // Calls the control's protected OnClick on the current thread, raising Click as a
            // user's click would.
            Call(Field<Control>(form, control), "OnClick", EventArgs.Empty);
        }

        public static string Said(string caption)
        {
            // The first box whose caption is exactly the given text, or null if none was recorded.
            lock (Messages) return Messages.FirstOrDefault(m => m.StartsWith(caption + "|"));
        }

        // Runs SQL on the stand-in server as the client does and answers its XML.
        public static string Sql(string sql)
        {
            // The SQL is escaped into the query string, and the server answers its result as XML.
            using (var web = new WebClient())
                return web.DownloadString("http://www.welletix.example/members/http_xml_sMain.php?sql=" + Uri.EscapeDataString(sql) + "&out=y");
        }

        // The seed customer's hours of use as the stand-in server holds them.
        public static string HoursUsed()
        {
            // Single throws unless the answer holds exactly one SM_Web element.
            return System.Xml.Linq.XDocument.Parse(Sql("SELECT SM_Web FROM CubeCart_customer WHERE email='user@customer.example'")).Descendants("SM_Web").Single().Value;
        }

        static string[] MailSeen = new string[0];

        static string[] MailFiles()
        {
            return Directory.Exists(Mail) ? Directory.GetFiles(Mail) : new string[0];
        }

        // The mails that the stand-in delivered since the last Reset.
        public static string[] NewMail()
        {
            // Compares file paths against the snapshot Reset took and reads only the new ones.
            return MailFiles().Except(MailSeen).Select(File.ReadAllText).ToArray();
        }

        public static void Server(bool up)
        {
            // Up runs the start script; down kills every process whose command line matches
            // python3 server.py.
            var p = up ? Process.Start("bash", Path.Combine(Repo, "stubs", "start-server.sh")) : Process.Start("pkill", "-f \"python3 server.py\"");
            p.WaitForExit();
            // When stopping, polls for up to 5 s until a connection to local port 80 is refused,
            // so the next login finds the server gone.
            if (!up) WaitFor(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", 80).Close(); return false; } catch { return true; } }, 5000);
        }
    }
}
