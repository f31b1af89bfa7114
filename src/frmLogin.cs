/*
 * Runs a Windows Forms login window that sends the typed user name to a remote HTTP endpoint. When
 * the reply is accepted, it pulls the customer and address records into local XML files and
 * application settings, then opens HiddenForm or ends the program. Main installs error handlers,
 * copies a desktop shortcut on the first network-deployed run and starts the form. The form's Load
 * handler fills the credentials from safs_config.xml and, when auto start is ticked, logs in at
 * once. Login_First and Login_Retry share one flow and the intLoginAttempts counter: a failed read
 * in Login_First hands off to Login_Retry, which calls itself until it succeeds, is rejected or
 * gives up. The remember-password and auto-start check boxes save to Properties.Settings and add
 * or remove a shortcut in the Startup folder.
 */
using System;
using System.Linq;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using System.Diagnostics;

namespace DocListUploader
{
    /// <summary>
    /// Serves as both the program entry point (static Main and the global error handlers) and the
    /// login window. The two timers are static fields, so every instance shares them, and
    /// constructing a second frmLogin replaces the timers the first one created.
    /// </summary>
    public class frmLogin : System.Windows.Forms.Form
    {
        /// <summary>
        /// Windows Forms requires the UI thread to be in a single-threaded apartment. The COM shell
        /// objects used for the Startup shortcuts are created on this same thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Hooks the AppDomain-wide event for exceptions that escape any thread. Its handler
            // below has an empty body, so this adds no reporting of its own.
            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // Must be attached before Application.Run so that exceptions thrown inside UI event
            // handlers, such as button clicks or Load, reach Application_ThreadException instead
            // of the default error dialog.
            System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            // Runs before any form exists. An exception here, such as File.Copy not finding the
            // source shortcut, is raised outside the message loop, so Application_ThreadException
            // never sees it.
            CheckForShortcut();

            // Blocks until the message loop ends. That happens when the main form closes or when
            // one of the Application.Exit calls in Cancel, the error dialog or the login outcome
            // branches runs.
            System.Windows.Forms.Application.Run(new frmLogin());
        }

        /// <summary>
        /// Empty handler: it observes nothing, and the runtime still ends the process for an
        /// unhandled exception after raising the event.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Shows the exception message and stack trace in an Abort/Retry/Ignore box. Only Abort
        /// exits the application; Retry and Ignore both just return and let the message loop
        /// continue in whatever state the failed handler left.
        /// </summary>
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Defaults to Abort so that, if MessageBox.Show itself throws, the finally block still
            // exits the application.
            DialogResult exit_result = DialogResult.Abort;

            try
            {
                exit_result = System.Windows.Forms.MessageBox.Show("Please contact WelleTix support@vendor.example with the following information:\n\n" + e.Exception.Message + e.Exception.StackTrace,
                    "Application Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);

            }
            finally
            {
                // Application.Exit closes all open forms and ends the loop started in Main. It
                // returns to the caller instead of stopping the thread at once.
                if (exit_result == System.Windows.Forms.DialogResult.Abort) { System.Windows.Forms.Application.Exit(); }
            }
        }

        /// <summary>
        /// Does its work only under ClickOnce network deployment and only on the first launch of
        /// the installed version. Every other launch returns without touching the file system.
        /// </summary>
        private static void CheckForShortcut()
        {
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                System.Deployment.Application.ApplicationDeployment deployment = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
                // IsFirstRun is true only on the first launch after this version was installed or
                // updated, so the desktop copy is written once per deployed version.
                if (deployment.IsFirstRun)
                {
                    //Retrieve the company name from the assembly definition
                    Assembly execAssembly = Assembly.GetExecutingAssembly();
                    string company = string.Empty;
                    string description = string.Empty;
                    // Attribute.IsDefined is checked before GetCustomAttribute so that a missing
                    // attribute leaves the value empty instead of casting a null result.
                    if (Attribute.IsDefined(execAssembly, typeof(AssemblyCompanyAttribute)))
                    {
                        AssemblyCompanyAttribute asmCompany =
                            (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(execAssembly, typeof(AssemblyCompanyAttribute));
                        company = asmCompany.Company;
                    }
                    //  Retrieve the app description from the assembly definition
                    if (Attribute.IsDefined(execAssembly, typeof(AssemblyDescriptionAttribute)))
                    {
                        AssemblyDescriptionAttribute asmDescription =
                            (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(execAssembly, typeof(AssemblyDescriptionAttribute));
                        description = asmDescription.Description;
                    }
                    // Both values are parts of the source path, so the copy is skipped if either
                    // attribute is missing or empty. Example: company X and description Y copy
                    // Programs\X\Y.appref-ms to Desktop\Y.appref-ms.
                    if (company != string.Empty && description != string.Empty)
                    {
                        string desktopPath = string.Empty;
                        // The desktop copy is named from the description alone, without the
                        // company subfolder used for the source.
                        desktopPath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), @"\", description, ".appref-ms");
                        string shortcutName = string.Empty;
                        // The source path mirrors the Start menu layout
                        // Programs\company\description.appref-ms. If no file exists there,
                        // File.Copy throws FileNotFoundException.
                        shortcutName = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.Programs), @"\",
                            company, @"\", description, ".appref-ms");
                        // The overwrite flag set to true means an existing desktop file with the
                        // same name is replaced instead of raising IOException.
                        System.IO.File.Copy(shortcutName, desktopPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Creates or rewrites ProductName.lnk in Environment.SpecialFolder.Startup, which is the
        /// current user's Startup folder. The shortcut points at this executable, so Windows starts
        /// it when that user logs on. It is called each time the auto start box is ticked.
        /// </summary>
        public void CreateStartupFolderShortcut()
        {
            // WshShellClass is the Windows Script Host COM object. Nothing is written to disk by
            // CreateShortcut until Save is called on the returned shortcut.
            IWshRuntimeLibrary.WshShellClass wsh = new IWshRuntimeLibrary.WshShellClass();
            IWshRuntimeLibrary.IWshShortcut shortcut = null;

            // Get the common startup shortcuts folder path.
            string common_startup_folder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

            // Create a shortcut.
            shortcut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(common_startup_folder + "\\" + Application.ProductName + ".lnk");
            // TargetPath and WorkingDirectory come from the running executable. If the install
            // folder later changes, this shortcut still points at the folder that was current when
            // it was saved.
            shortcut.TargetPath = Application.ExecutablePath;
            shortcut.WorkingDirectory = Application.StartupPath;
            shortcut.Description = "WelleTix - Scan2Maintenance Autostart";
            // Save writes the .lnk file. Repeated calls overwrite the same file, because its name
            // depends only on ProductName.
            shortcut.Save();
        }

        /// <summary>
        /// Resolves a .lnk file to its target path through the Shell32 COM namespace: the folder is
        /// opened by directory, the item is found by file name, and its link object is read.
        /// Returns an empty string when the shell cannot find the item, which
        /// DeleteStartupFolderShortcuts then treats as a non-match.
        /// </summary>
        public string GetShortcutTargetFile(string shortcutFilename)
        {
            // Shell32 needs the folder and the item name separately, so the full path is split
            // here.
            string pathOnly = Path.GetDirectoryName(shortcutFilename);
            string filenameOnly = Path.GetFileName(shortcutFilename);

            Shell32.Shell shell = new Shell32.ShellClass();
            // NameSpace returns null for a folder the shell cannot open, in which case the
            // ParseName call on the next line throws NullReferenceException.
            Shell32.Folder folder = shell.NameSpace(pathOnly);
            Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
            if (folderItem != null)
            {
                // GetLink gives the ShellLinkObject of a shortcut item, and its Path is the file
                // the shortcut points at.
                Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                return link.Path;
            }

            return String.Empty;    // Not found.
        }

        /// <summary>
        /// Deletes each .lnk in the current user's Startup folder whose resolved target ends with
        /// targetExeName, compared case-insensitively. It is a plain suffix test: for Foo.exe, both
        /// C:\App\Foo.exe and C:\App\MyFoo.exe match. An empty targetExeName would match every
        /// shortcut, because any string ends with the empty string.
        /// </summary>
        public void DeleteStartupFolderShortcuts(string targetExeName)
        {
            // Get the common startup shortcuts folder path.
            string common_startup_folder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

            DirectoryInfo folder = new DirectoryInfo(common_startup_folder);
            // Only the top level of the Startup folder is searched, because GetFiles with just a
            // pattern does not look in subfolders.
            FileInfo[] fileInfos = folder.GetFiles("*.lnk");

            foreach (FileInfo file in fileInfos)
            {
                string shortcutTarget = GetShortcutTargetFile(file.FullName);
                Console.WriteLine("{0} -> {1}", file.Name, shortcutTarget);
                if (shortcutTarget.EndsWith(targetExeName,
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    // Only the shortcut file is removed; the executable it points at is left in
                    // place.
                    File.Delete(file.FullName);
                }
            }
        }

        /// <summary>
        /// Looks up the localized message strings by their strMessage_ keys against the thread's
        /// CurrentUICulture. GetString returns null for a missing key, and string concatenation
        /// turns that null into empty text, so a missing key shortens a message instead of
        /// throwing.
        /// </summary>
        private ResourceManager LocRM = new ResourceManager("DocListUploader.WinFormStrings", typeof(frmLogin).Assembly);

        private DocListUploader.OptionsForm _google_docs;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox chkRemAutoStart;
        private System.Windows.Forms.CheckBox chkRemAutoMin;
        /// <summary>
        /// Holds the HiddenForm created with this form as argument after an accepted login. Each
        /// accepted login replaces it with a new instance.
        /// </summary>
        private DocListUploader.HiddenForm _google_docs_hidden;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no SynchronizingObject
        /// is set, as here. That is why both Elapsed handlers marshal to the UI thread before
        /// touching a form.
        /// </summary>
        private static System.Timers.Timer trigger_scan_job;
        private static System.Timers.Timer auto_login_wait;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkAdministratorAccount;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.CheckBox chkRemPass;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Counts failed login reads across Login_First and Login_Retry for the life of the
        /// process. Nothing resets it, so failures from earlier OK clicks count toward the limit of
        /// 5 in Login_Retry and the limit of 10 in Login_First.
        /// </summary>
        private int intLoginAttempts;
        private int intLoginReTryAttempts;

        /// <summary>
        /// Sets the UI culture, builds the designer controls, sizes the form to the usable desktop
        /// and creates the two timers without starting them.
        /// </summary>
        public frmLogin()
        {
            // Replaces the thread's UI culture with a new CultureInfo built from the same name. It
            // runs before InitializeComponent, so both the designer's ComponentResourceManager and
            // LocRM resolve resources for this culture object.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name);

            InitializeComponent();

            //Getting the resolution vertical & horizontal
            this.Height = Screen.AllScreens[0].WorkingArea.Height;
            // WorkingArea excludes the taskbar, so the form fills the usable area of the first
            // entry in Screen.AllScreens.
            this.Width = Screen.AllScreens[0].WorkingArea.Width;

            // Create a timer for SCAN JOB with a 200 millisecond interval.
            trigger_scan_job = new System.Timers.Timer(200);

            // Create a timer for AUTO LOGIN
            auto_login_wait = new System.Timers.Timer(500);
        } // close public frmLogin

        /// <summary>
        /// Standard designer disposal. components owns toolTip2, so disposing it releases the
        /// tooltip, and base.Dispose disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. ApplyResources pulls each control's localized text, size and
        /// position from the form's resources by control name, and each control gets a balloon
        /// tooltip from the same resources. The three remember check boxes take their initial
        /// Checked value from Properties.Settings before their CheckedChanged handlers are
        /// attached. Restoring the saved state therefore does not run those handlers, which would
        /// save settings and create or delete the Startup shortcut. btnOK is the AcceptButton, so
        /// Enter starts a login, and ControlBox is off, which leaves Cancel as the way to close the
        /// window.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkAdministratorAccount = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.chkRemAutoMin = new System.Windows.Forms.CheckBox();
            this.chkRemAutoStart = new System.Windows.Forms.CheckBox();
            this.chkRemPass = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            this.toolTip2.SetToolTip(this.Label1, resources.GetString("Label1.ToolTip"));
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            this.toolTip2.SetToolTip(this.Label2, resources.GetString("Label2.ToolTip"));
            // 
            // txtUserName
            // 
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.BackgroundImage = null;
            this.txtUserName.Font = null;
            this.txtUserName.Name = "txtUserName";
            this.toolTip2.SetToolTip(this.txtUserName, resources.GetString("txtUserName.ToolTip"));
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.BackgroundImage = null;
            this.txtPassword.Font = null;
            this.txtPassword.Name = "txtPassword";
            this.toolTip2.SetToolTip(this.txtPassword, resources.GetString("txtPassword.ToolTip"));
            // 
            // chkAdministratorAccount
            // 
            resources.ApplyResources(this.chkAdministratorAccount, "chkAdministratorAccount");
            this.chkAdministratorAccount.BackgroundImage = null;
            this.chkAdministratorAccount.Font = null;
            this.chkAdministratorAccount.Name = "chkAdministratorAccount";
            this.toolTip2.SetToolTip(this.chkAdministratorAccount, resources.GetString("chkAdministratorAccount.ToolTip"));
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.toolTip2.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // progressBar1
            // 
            this.progressBar1.AccessibleDescription = null;
            this.progressBar1.AccessibleName = null;
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.progressBar1.BackgroundImage = null;
            this.progressBar1.Font = null;
            this.progressBar1.ForeColor = System.Drawing.Color.Red;
            this.progressBar1.Name = "progressBar1";
            this.toolTip2.SetToolTip(this.progressBar1, resources.GetString("progressBar1.ToolTip"));
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // toolTip2
            // 
            this.toolTip2.IsBalloon = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AccessibleDescription = null;
            this.linkLabel1.AccessibleName = null;
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.toolTip2.SetToolTip(this.linkLabel1, resources.GetString("linkLabel1.ToolTip"));
            this.linkLabel1.VisitedLinkColor = System.Drawing.Color.Red;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // chkRemAutoMin
            // 
            this.chkRemAutoMin.AccessibleDescription = null;
            this.chkRemAutoMin.AccessibleName = null;
            resources.ApplyResources(this.chkRemAutoMin, "chkRemAutoMin");
            this.chkRemAutoMin.BackgroundImage = null;
            this.chkRemAutoMin.Checked = global::DocListUploader.Properties.Settings.Default.rem_auto_min;
            this.chkRemAutoMin.Font = null;
            this.chkRemAutoMin.Name = "chkRemAutoMin";
            this.toolTip2.SetToolTip(this.chkRemAutoMin, resources.GetString("chkRemAutoMin.ToolTip"));
            this.chkRemAutoMin.UseVisualStyleBackColor = true;
            this.chkRemAutoMin.CheckedChanged += new System.EventHandler(this.chkRemAutoMin_CheckedChanged);
            // 
            // chkRemAutoStart
            // 
            this.chkRemAutoStart.AccessibleDescription = null;
            this.chkRemAutoStart.AccessibleName = null;
            resources.ApplyResources(this.chkRemAutoStart, "chkRemAutoStart");
            this.chkRemAutoStart.BackgroundImage = null;
            this.chkRemAutoStart.Checked = global::DocListUploader.Properties.Settings.Default.rem_auto_start;
            this.chkRemAutoStart.Font = null;
            this.chkRemAutoStart.Name = "chkRemAutoStart";
            this.toolTip2.SetToolTip(this.chkRemAutoStart, resources.GetString("chkRemAutoStart.ToolTip"));
            this.chkRemAutoStart.UseVisualStyleBackColor = true;
            this.chkRemAutoStart.CheckedChanged += new System.EventHandler(this.chkRemAutoStart_CheckedChanged);
            // 
            // chkRemPass
            // 
            this.chkRemPass.AccessibleDescription = null;
            this.chkRemPass.AccessibleName = null;
            resources.ApplyResources(this.chkRemPass, "chkRemPass");
            this.chkRemPass.BackgroundImage = null;
            this.chkRemPass.Checked = global::DocListUploader.Properties.Settings.Default.rem_pass;
            this.chkRemPass.Font = null;
            this.chkRemPass.Name = "chkRemPass";
            this.toolTip2.SetToolTip(this.chkRemPass, resources.GetString("chkRemPass.ToolTip"));
            this.chkRemPass.UseVisualStyleBackColor = true;
            this.chkRemPass.CheckedChanged += new System.EventHandler(this.chkRemPass_CheckedChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Name = "btnOK";
            this.toolTip2.SetToolTip(this.btnOK, resources.GetString("btnOK.ToolTip"));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.Name = "btnCancel";
            this.toolTip2.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.AccessibleDescription = null;
            this.pictureBox3.AccessibleName = null;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.BackgroundImage = null;
            this.pictureBox3.Font = null;
            this.pictureBox3.Image = global::DocListUploader.Properties.Resources.spinner3_bluey;
            this.pictureBox3.ImageLocation = null;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            this.toolTip2.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = null;
            this.pictureBox2.Font = null;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.toolTip2.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip2.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.chkRemAutoMin);
            this.Controls.Add(this.chkRemAutoStart);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.chkRemPass);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.chkAdministratorAccount);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.pictureBox2);
            this.Font = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.toolTip2.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmLogin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } // close InitializeComponent

        /// <summary>
        /// Ends the message loop without saving anything further. Settings already saved by the
        /// check box handlers stay saved.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        } // close btncancel_click

        // Escapes a value that is pasted into a server side SQL query string
        private static string SqlValue(string value)
        {
            // Doubles backslashes and single quotes, then percent-encodes the result for the query
            // string. Example: ab\c becomes ab\\c and then ab%5C%5Cc, and o'k becomes o''k before
            // encoding. Both Replace calls must run before EscapeDataString, which would otherwise
            // turn these characters into percent sequences that Replace no longer sees. A null
            // value throws NullReferenceException.
            return Uri.EscapeDataString(value.Replace("\\", "\\\\").Replace("'", "''"));
        }

        /// <summary>
        /// Repeats the login request after a failed read. It uses a limit of five counted failures,
        /// and on each further failure it clears the remembered-password, auto-start and
        /// auto-minimize settings before calling itself again. The accepted path performs the same
        /// file and settings updates as Login_First, but sets the progress bar to 100 as soon as
        /// the response arrives and parses the trial_oc and OC_Web pair before the trial checks.
        /// </summary>
        private void Login_Retry()
        {
            string username, password;

            FileStream fs = null;

            string line1, line2, town, state, postcode, country, __y, _c;
            int __x;

            // Invoke runs the delegate synchronously on the control's UI thread. Every caller in
            // this class is already on that thread, so these calls act like direct assignments,
            // but they still need the control's handle to exist.
            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Refresh(); }));
            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 20; }));

            // Every request in this method authenticates with these fixed values. The typed
            // password is never sent; only the user name goes into the query string.
            username = "YOUR_SERVICE_USER";
            password = "YOUR_SERVICE_PASSWORD";

            fs = null;

            try
            {
                string url = @"http://www.vendor.example/members/http_auth_user_pass_CC5.php?user=" + txtUserName.Text + "&slogin=Login";
                HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(url);

                // A WebProxy created without an address sends the request directly, bypassing any
                // system default proxy.
                WebProxy myProxy = new WebProxy();
                wReq.Method = "GET";
                wReq.Timeout = 60000; // 60 Seconds
                NetworkCredential myCred = new NetworkCredential(username, password);
                wReq.Credentials = myCred;

                wReq.Proxy = myProxy;
                wReq.KeepAlive = true;

                // GetResponse throws WebException for a timeout, a connection failure or a
                // non-success HTTP status. That happens outside the inner try, so the outermost
                // catch shows only ex.Message and no attempt is counted.
                WebResponse rsp = wReq.GetResponse();

                // In Login_Retry the bar jumps to 100 here, while Login_First uses 35 at the same
                // point.
                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));

                try
                {
                    Stream responseStream = rsp.GetResponseStream();

                    int count = 0;
                    // Reads the body in chunks of up to 1024 bytes. The outcome depends on the
                    // byte count of a single Read, not on the content. Exactly 31 bytes takes the
                    // accepted path and exactly 74 the rejected path. Any other positive count
                    // reads on, and 0 (end of body) counts as a failed attempt. A reply split
                    // across several reads is therefore never recognized.
                    do
                    {
                        // A new buffer is allocated for every chunk, and its contents are never
                        // examined; only the count is used.
                        byte[] buf = new byte[1024];

                        count = responseStream.Read(buf, 0, buf.Length); // here we read 1024 bytes at a time
                        // Sleep blocks the calling UI thread for 400 ms per chunk, so the window
                        // does not repaint while the body is being read.
                        System.Threading.Thread.Sleep(400);

                        if (count != 0)
                        {
                            // Accepted login: rewrite safs_config.xml, pull the customer and
                            // address records, update the settings, then choose between HiddenForm
                            // and the trial-expired exit.
                            if (count == 31)
                            {

                                /////// THIS CODE UPDATES SAFS CONFIG WITH ENTERED LOGIN AND PASS //////

                                string exePath = Application.StartupPath;
                                // Every file here lives in Application.StartupPath, the
                                // executable's folder, so the process needs write access there.
                                string filename = exePath + @"\" + "safs_config.xml";
                                // Load reads the whole file into the XmlDocument. Reopening the
                                // same path later with FileMode.Create, which truncates it,
                                // therefore loses nothing the document does not hold.
                                FileStream fs2 = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument xmldoc = new XmlDocument();
                                xmldoc.Load(fs2);
                                fs2.Close();
                                XmlNodeList node_s = xmldoc.GetElementsByTagName("config");
                                // Expects the first config element's first child to contain a user
                                // element. If there is no config element, the first child is a
                                // comment, or user is missing, a NullReferenceException ends in
                                // the catch below with the form still showing.
                                node_s[0].FirstChild.SelectSingleNode("user").InnerText = txtUserName.Text;

                                //Persist password or not?
                                if (chkRemPass.Checked)
                                {
                                    // The password is written to the file as typed only when
                                    // Remember password is ticked. Otherwise the stored password
                                    // is cleared, so Load shows an empty password next time.
                                    node_s[0].FirstChild.SelectSingleNode("pass").InnerText = txtPassword.Text;
                                    Properties.Settings.Default.rem_pass = true;
                                    Properties.Settings.Default.Save();
                                }
                                else
                                {
                                    node_s[0].FirstChild.SelectSingleNode("pass").InnerText = "";
                                    Properties.Settings.Default.rem_pass = false;
                                    Properties.Settings.Default.Save();
                                }

                                // The bar drops back to 20 after the response set it to 100; these
                                // values mark steps rather than rising steadily.
                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 20; }));

                                FileStream fs3 = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                xmldoc.Save(fs3);

                                progressBar1.Value = 65;

                                fs2.Dispose();

                                fs3.Close();
                                fs3.Dispose();

                                /////// THIS CODE DOWNLOADS AND FORMATS AND SAVES THE CUSTOMER XML FILES //////

                                try
                                {
                                    FileStream fs4 = null;

                                    // Looks up the customer row by comparing the typed user name
                                    // against the email column. SqlValue escapes it both for the
                                    // SQL string literal and for the URL.
                                    var url2 = @"http://www.vendor.example/members/http_xml_MySQL_Query_ISO_CC5.php?sql=SELECT+*+FROM+CubeCart_customer+WHERE+email='" + SqlValue(txtUserName.Text) + "'+&out=y";
                                    HttpWebRequest wReq2 = (HttpWebRequest)WebRequest.Create(url2);
                                    wReq2.Method = "GET";
                                    NetworkCredential myCred2 = new NetworkCredential(username, password);
                                    wReq2.Credentials = myCred2;
                                    // Uses the same fixed credentials as the first request, but
                                    // keeps the default proxy and the default 100-second timeout.
                                    var rsp2 = wReq2.GetResponse();

                                    // FileMode.Create truncates any earlier web_safs_config.xml,
                                    // so data from a previous login cannot be read back. An empty
                                    // reply leaves an empty file, and loading it below throws
                                    // XmlException.
                                    fs4 = new FileStream(exePath + @"\" + "web_safs_config.xml", FileMode.Create);
                                    CopyData(rsp2.GetResponseStream(), fs4);
                                    if (rsp2 != null) { rsp2.GetResponseStream().Close(); }
                                    if (fs4 != null) { fs4.Close(); }

                                }
                                catch (Exception ex)
                                {
                                    // Returning here leaves safs_config.xml already holding the
                                    // new user name and password choice, the bar at 65 and the
                                    // login form visible, with no attempt counted.
                                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }

                                //////////// USER ATTRIBUTES ///////
                                // Strings all have _FIRSTMENTIONED hard numbered _0 #_1 >>, Used for tracing location of error >> 0->A->B->C->D->E etc >> A1->A2 >>A2.1 >>AA//

                                var _C_FIRSTMENTIONED013 = exePath + @"\" + "web_safs_config.xml"; //Local web_safs_config c File
                                // Reads the downloaded customer record using the same layout as
                                // safs_config.xml. Each element named below must exist, or
                                // SelectSingleNode returns null and reading InnerText throws.
                                FileStream _C_FIRSTMENTIONED014 = new FileStream(_C_FIRSTMENTIONED013, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED015 = new XmlDocument();
                                _C_FIRSTMENTIONED015.Load(_C_FIRSTMENTIONED014);
                                XmlNodeList _C_FIRSTMENTIONED016 = _C_FIRSTMENTIONED015.GetElementsByTagName("config");

                                var _C_FIRSTMENTIONED019 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("email").InnerText;
                                var _C_FIRSTMENTIONED021 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("title").InnerText;
                                var _C_FIRSTMENTIONED023 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("first_name").InnerText;
                                var _C_FIRSTMENTIONED027 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("last_name").InnerText;
                                var _C_FIRSTMENTIONED029 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("customer_id").InnerText;
                                var _C_FIRSTMENTIONED031 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("current_version").InnerText;
                                var _C_FIRSTMENTIONED033 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("new_version").InnerText;
                                var _C_FIRSTMENTIONED035 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("SC_Web").InnerText;
                                var _C_FIRSTMENTIONED037 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("OC_Web").InnerText;
                                var _C_FIRSTMENTIONED039 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("PC_Web").InnerText;
                                var _C_FIRSTMENTIONED041 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("GC_Web").InnerText;
                                var _C_FIRSTMENTIONED043 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FC_Web").InnerText;
                                var _C_FIRSTMENTIONED045 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("SM_Web").InnerText;
                                var _C_FIRSTMENTIONED047 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("check_updates").InnerText;
                                var _C_FIRSTMENTIONED049 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("order_count").InnerText;
                                var _C_FIRSTMENTIONED051 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_oc").InnerText;
                                var _C_FIRSTMENTIONED053 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_gc").InnerText;
                                var _C_FIRSTMENTIONED055 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_fc").InnerText;
                                var _C_FIRSTMENTIONED057 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_sc").InnerText;
                                var _C_FIRSTMENTIONED059 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_sm").InnerText;
                                var _C_FIRSTMENTIONED061 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("runt_sm").InnerText;
                                var _C_FIRSTMENTIONED063 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("last_sm_ord").InnerText;
                                var _C_FIRSTMENTIONED065 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("ads").InnerText;
                                var _C_FIRSTMENTIONED066 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("sm_can_ads").InnerText;

                                //Added For Google Doc Username/ Password and FTP stuff
                                var _C_FIRSTMENTIONED081 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_SVR").InnerText;
                                var _C_FIRSTMENTIONED083 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_FLD").InnerText;
                                var _C_FIRSTMENTIONED085 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_USN").InnerText;
                                var _C_FIRSTMENTIONED087 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_PAS").InnerText;
                                var _C_FIRSTMENTIONED089 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("GD_USN").InnerText;
                                var _C_FIRSTMENTIONED091 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("GD_PAS").InnerText;
                                var _C_FIRSTMENTIONED093 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("models").InnerText; //CONTROLS SPECIAL DOC FCNS FOR SPECIFIC SCANNER MODELS

                                _C_FIRSTMENTIONED014.Close();
                                _C_FIRSTMENTIONED014.Dispose();

                                var _C_FIRSTMENTIONED067 = exePath + @"\" + "safs_config.xml"; //This is the targeted local file
                                // safs_config.xml is loaded again from disk, so this document
                                // starts from the user and pass values just written.
                                FileStream _C_FIRSTMENTIONED068 = new FileStream(_C_FIRSTMENTIONED067, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED069 = new XmlDocument();
                                _C_FIRSTMENTIONED069.Load(_C_FIRSTMENTIONED068);
                                XmlNodeList _C_FIRSTMENTIONED070 = _C_FIRSTMENTIONED069.GetElementsByTagName("config");

                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("email").InnerText = _C_FIRSTMENTIONED019;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("title").InnerText = _C_FIRSTMENTIONED021;
                                // The local file uses firstName and lastName where the downloaded
                                // record uses first_name and last_name. Each side's spelling must
                                // stay as it is.
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("firstName").InnerText = _C_FIRSTMENTIONED023;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("lastName").InnerText = _C_FIRSTMENTIONED027;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("customer_id").InnerText = _C_FIRSTMENTIONED029;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("current_version").InnerText = _C_FIRSTMENTIONED031;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("new_version").InnerText = _C_FIRSTMENTIONED033;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("SC_Web").InnerText = _C_FIRSTMENTIONED035;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("OC_Web").InnerText = _C_FIRSTMENTIONED037;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("PC_Web").InnerText = _C_FIRSTMENTIONED039;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("GC_Web").InnerText = _C_FIRSTMENTIONED041;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("FC_Web").InnerText = _C_FIRSTMENTIONED043;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("SM_Web").InnerText = _C_FIRSTMENTIONED045;
                                // Only these fields reach safs_config.xml. The order and trial
                                // counts stay in memory for the checks below.
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("ads").InnerText = _C_FIRSTMENTIONED065;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("sm_can_ads").InnerText = _C_FIRSTMENTIONED066;
                                _C_FIRSTMENTIONED070[0].FirstChild.SelectSingleNode("check_updates").InnerText = _C_FIRSTMENTIONED047;

                                _C_FIRSTMENTIONED068.Close();

                                var _C_FIRSTMENTIONED071 = new FileStream(_C_FIRSTMENTIONED067, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                _C_FIRSTMENTIONED069.Save(_C_FIRSTMENTIONED071);

                                _C_FIRSTMENTIONED068.Dispose();
                                _C_FIRSTMENTIONED071.Close();
                                _C_FIRSTMENTIONED071.Dispose();

                                //resave upgraded settings
                                Properties.Settings.Default.SC_Int = _C_FIRSTMENTIONED035;
                                // These Properties.Settings values mirror the server record and
                                // are kept in memory until the Save call below.
                                Properties.Settings.Default.OC_Int = _C_FIRSTMENTIONED037;
                                Properties.Settings.Default.PC_Int = _C_FIRSTMENTIONED039;
                                Properties.Settings.Default.GC_Int = _C_FIRSTMENTIONED041;
                                Properties.Settings.Default.FC_Int = _C_FIRSTMENTIONED043;
                                Properties.Settings.Default.SM_Int = _C_FIRSTMENTIONED045;
                                // Ads_Var takes the sm_can_ads value, while the ads value goes
                                // only into safs_config.xml.
                                Properties.Settings.Default.Ads_Var = _C_FIRSTMENTIONED066;
                                Properties.Settings.Default.G_user = _C_FIRSTMENTIONED089;
                                Properties.Settings.Default.G_pass = _C_FIRSTMENTIONED091;
                                Properties.Settings.Default.FTP_Addr = _C_FIRSTMENTIONED081;
                                Properties.Settings.Default.FTP_Fold = _C_FIRSTMENTIONED083;
                                Properties.Settings.Default.FTP_UN = _C_FIRSTMENTIONED085;
                                Properties.Settings.Default.FTP_PW = _C_FIRSTMENTIONED087;
                                // A single Save persists every assignment above, so an exception
                                // before this call leaves none of them saved.
                                Properties.Settings.Default.Save();

                                #region SM BIT


                                //////// ABBYY Special Doc functionality marker ////

                                var _C_FIRSTMENTIONED0071 = exePath + @"\" + "ctrl.xml"; //This is the targeted local file // Control File
                                // ctrl.xml must already exist beside the executable with the same
                                // config layout. Only its models element is replaced, with the
                                // value from the server record.
                                FileStream _C_FIRSTMENTIONED0681 = new FileStream(_C_FIRSTMENTIONED0071, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED212 = new XmlDocument();
                                _C_FIRSTMENTIONED212.Load(_C_FIRSTMENTIONED0681);
                                XmlNodeList _C_FIRSTMENTIONED2200 = _C_FIRSTMENTIONED212.GetElementsByTagName("config");

                                _C_FIRSTMENTIONED2200[0].FirstChild.SelectSingleNode("models").InnerText = _C_FIRSTMENTIONED093; // Specific GXXXX models //

                                _C_FIRSTMENTIONED0681.Close();
                                var _C_FIRSTMENTIONED1123 = new FileStream(_C_FIRSTMENTIONED0071, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                _C_FIRSTMENTIONED212.Save(_C_FIRSTMENTIONED1123);
                                _C_FIRSTMENTIONED0681.Dispose();
                                _C_FIRSTMENTIONED1123.Close();
                                _C_FIRSTMENTIONED1123.Dispose();


                                //////// END ABBYY Special Doc functionality marker ////
                                #endregion

                                System.IO.File.Delete(_C_FIRSTMENTIONED013);


                                //////////// ADDRESS ATTRIBUTES ///////

                                try
                                {
                                    // The address book is fetched into the same
                                    // web_safs_config.xml name that was deleted just above. The
                                    // customer_id from the customer record is the key, escaped by
                                    // SqlValue.
                                    FileStream fs5 = null;

                                    var __url = @"http://www.vendor.example/members/http_xml_MySQL_Query_ISO_ADDR_CC5.php?sql=SELECT+*+FROM+CubeCart_addressbook+WHERE+customer_id='" + SqlValue(_C_FIRSTMENTIONED029) + "'+&out=y";
                                    HttpWebRequest __wReq = (HttpWebRequest)WebRequest.Create(__url);
                                    __wReq.Method = "GET";
                                    NetworkCredential __myCred = new NetworkCredential(username, password);
                                    __wReq.Credentials = __myCred;
                                    var __rsp = __wReq.GetResponse();
                                    fs5 = new FileStream(exePath + @"\" + "web_safs_config.xml", FileMode.Create);
                                    CopyData(__rsp.GetResponseStream(), fs5);
                                    if (__rsp != null) { __rsp.GetResponseStream().Close(); }
                                    if (fs5 != null) { fs5.Close(); }


                                }
                                catch (Exception ex)
                                {
                                    // As with the customer download, a failure here returns after
                                    // safs_config.xml, ctrl.xml and the settings have already been
                                    // updated from the customer record.
                                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }

                                // Reloads the file from the address download. title, first_name
                                // and last_name are read again from it and overwrite the values
                                // taken from the customer record, so the address book entry
                                // decides the name written below.
                                var _C_FIRSTMENTIONED0711 = exePath + @"\" + "web_safs_config.xml"; //Local c file with the downloaded address
                                var _C_FIRSTMENTIONED0682 = new FileStream(_C_FIRSTMENTIONED0711, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED219 = new XmlDocument();
                                _C_FIRSTMENTIONED219.Load(_C_FIRSTMENTIONED0682);
                                XmlNodeList _C_FIRSTMENTIONED2201 = _C_FIRSTMENTIONED219.GetElementsByTagName("config");

                                //Strings redefined from above

                                _C_FIRSTMENTIONED021 = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("title").InnerText;
                                _C_FIRSTMENTIONED023 = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("first_name").InnerText;
                                _C_FIRSTMENTIONED027 = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("last_name").InnerText;

                                // Each address element must exist; a missing one throws
                                // NullReferenceException into the catch below.
                                line1 = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("line1").InnerText;
                                line2 = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("line2").InnerText;
                                town = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("town").InnerText;
                                state = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("state").InnerText;
                                postcode = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("postcode").InnerText;
                                country = _C_FIRSTMENTIONED2201[0].FirstChild.SelectSingleNode("country").InnerText;

                                _C_FIRSTMENTIONED0682.Close();
                                _C_FIRSTMENTIONED0682.Dispose();

                                var _C_FIRSTMENTIONED072 = exePath + @"\" + "safs_config.xml"; //This is the targeted local file // Main Config
                                FileStream _C_FIRSTMENTIONED073 = new FileStream(_C_FIRSTMENTIONED072, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED074 = new XmlDocument();
                                _C_FIRSTMENTIONED074.Load(_C_FIRSTMENTIONED073);
                                XmlNodeList _C_FIRSTMENTIONED075 = _C_FIRSTMENTIONED074.GetElementsByTagName("config");


                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("title").InnerText = _C_FIRSTMENTIONED021;
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("firstName").InnerText = _C_FIRSTMENTIONED023;
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("lastName").InnerText = _C_FIRSTMENTIONED027;

                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("add_1").InnerText = line1;
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("add_2").InnerText = line2;
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("town").InnerText = town;
                                // The downloaded state field is stored under county in
                                // safs_config.xml.
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("county").InnerText = state;
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("postcode").InnerText = postcode;
                                _C_FIRSTMENTIONED075[0].FirstChild.SelectSingleNode("country").InnerText = country;

                                _C_FIRSTMENTIONED068.Close();

                                var _C_FIRSTMENTIONED076 = new FileStream(_C_FIRSTMENTIONED072, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                _C_FIRSTMENTIONED074.Save(_C_FIRSTMENTIONED076);

                                _C_FIRSTMENTIONED073.Dispose();
                                _C_FIRSTMENTIONED076.Close();
                                _C_FIRSTMENTIONED076.Dispose();

                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 85; }));

                                // Additional bits to activate correct trial or scan process


                                //////////////THESE LOCAL VARIABLES TAKE LOCAL VARS TO STRINGS AND THEN CONVERT STRINGS INTO INTEGERS ////// INS- INTEGER SC_Int ETC... IT CARRIES THE WEB SERVER "INTEGERS" INTO THE LOCAL INTEGER VARIABLES - MESSY BUT WORKS
                                int __h1 = Convert.ToInt16(_C_FIRSTMENTIONED051); // trial oc
                                // Convert.ToInt16 throws FormatException for non-numeric text and
                                // OverflowException outside -32768..32767. A malformed trial_oc or
                                // OC_Web value therefore stops the login here, before any branch
                                // is chosen.
                                int __i1 = Convert.ToInt16(_C_FIRSTMENTIONED037); // remaining oc
                                // order_count drives the branch choice: it is compared as text to
                                // "0" first, then checked as this integer.
                                int __s1 = Convert.ToInt32(_C_FIRSTMENTIONED049); // upon activation this 0 or >
                                _c = Properties.Settings.Default.Entitle_Int;
                                // Entitle_Int is parsed from the previously saved setting. If it
                                // is empty or not numeric, Convert.ToInt32 throws and the login
                                // ends in the catch below.
                                int __u1 = Convert.ToInt32(_c);
                                int __v1 = Convert.ToInt32(_C_FIRSTMENTIONED061); // runtime for sm


                                /////// CUSTOMER LOGIN WE CAN HAVE TRIAL OR EXPIRED TRIAL /////////

                                //if cart says No Orders
                                if (_C_FIRSTMENTIONED049 == "0")
                                {
                                    // Only the exact text "0" enters this branch. "00" or " 0"
                                    // parse to 0 in __s1, but they skip both branches and reach
                                    // the plain HiddenForm at the end. Here Entitle_Int becomes
                                    // the trial_sm value.
                                    Properties.Settings.Default.Entitle_Int = _C_FIRSTMENTIONED059;
                                    Properties.Settings.Default.Save();

                                    progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));

                                    // Int32.Parse throws on non-numeric SM_Web or trial_sm text.
                                    // Example: SM_Web 12 and trial_sm 30 give 12 < 30, so
                                    // HiddenForm opens, while SM_Web 30 gives the expired message.
                                    int z1 = Int32.Parse(_C_FIRSTMENTIONED045);
                                    int z2 = Int32.Parse(_C_FIRSTMENTIONED059);

                                    if (z1 < z2)
                                    {

                                        _google_docs_hidden = new DocListUploader.HiddenForm(this);
                                        // ShowDialog blocks until HiddenForm closes. The login
                                        // form stays visible behind it and is hidden only
                                        // afterwards, and the HTTP response stays open until the
                                        // finally block runs.
                                        _google_docs_hidden.ShowDialog();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                                        this.Hide();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                                        // break leaves the read loop, so the rest of the body is
                                        // never read.
                                        break;
                                    }
                                    if (z1 >= z2)
                                    {
                                        // The message is built from five localized parts, with the
                                        // trial_sm value after the first part.
                                        System.Windows.Forms.MessageBox.Show(

                                        (LocRM.GetString("strMessage_Trial_Expired_1_5")) + _C_FIRSTMENTIONED059
                                    + (LocRM.GetString("strMessage_Trial_Expired_2_5")) + "\n\r\n\r"
                                    + (LocRM.GetString("strMessage_Trial_Expired_3_5")) + "\n\r\n\r"

                                     + (LocRM.GetString("strMessage_Trial_Expired_4_5")), (LocRM.GetString("strMessage_Trial_Expired_5_5")),
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        // Opens the web page through the shell's default handler
                                        // before the program exits.
                                        System.Diagnostics.Process.Start("http://www.vendor.example/scan2maintenance");

                                        System.IO.File.Delete(exePath + @"\" + "web_safs_config.xml");
                                        // Application.Exit returns to this method, so break is
                                        // still needed to leave the read loop.
                                        System.Windows.Forms.Application.Exit();
                                        break;
                                    }

                                }

                                //IF CART HAS VARIABLE "orders>0" - WE MAY BE USED /
                                if (__s1 >= 1)
                                {
                                    // The entitlement is order_count times runt_sm. Example: 3
                                    // orders and runt_sm 30 give 90, stored as Entitle_Int "90".
                                    // With SM_Web 40 the difference of 50 is positive and
                                    // HiddenForm opens; with SM_Web 90 or more the expired message
                                    // is shown.
                                    __x = __s1 * __v1;
                                    __y = Convert.ToString(__x);

                                    Properties.Settings.Default.Entitle_Int = __y;
                                    Properties.Settings.Default.Save();

                                    progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));

                                    int o1 = Int32.Parse(__y);
                                    int z1 = Int32.Parse(_C_FIRSTMENTIONED045);

                                    // The test is strictly greater than zero, so an entitlement
                                    // equal to SM_Web counts as used up.
                                    if ((o1 - z1) > 0)
                                    {
                                        // Same HiddenForm hand-off as in the trial branch: the
                                        // dialog runs first and the login form is hidden after it
                                        // closes.
                                        _google_docs_hidden = new DocListUploader.HiddenForm(this);
                                        _google_docs_hidden.ShowDialog();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                                        this.Hide();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                                        break;
                                    }

                                    // Reached only when the entitlement is used up. It shows the
                                    // same message as the trial branch, with the computed
                                    // entitlement in place of trial_sm.
                                    System.Windows.Forms.MessageBox.Show(
                                        (LocRM.GetString("strMessage_Trial_Expired_1_5")) + __y
                                        + (LocRM.GetString("strMessage_Trial_Expired_2_5")) + "\n\r\n\r"
                                        + (LocRM.GetString("strMessage_Trial_Expired_3_5")) + "\n\r\n\r"
                                        + (LocRM.GetString("strMessage_Trial_Expired_4_5")), (LocRM.GetString("strMessage_Trial_Expired_5_5")),
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    System.Diagnostics.Process.Start("http://www.vendor.example/scan2maintenance");

                                    System.IO.File.Delete(exePath + @"\" + "web_safs_config.xml");
                                    System.Windows.Forms.Application.Exit();
                                    break;
                                }

                                // Reached when order_count is neither "0" nor at least 1, for
                                // example a negative number or "00". This HiddenForm uses the
                                // parameterless constructor, and here the login form is hidden
                                // before the dialog opens.
                                DocListUploader.HiddenForm hidden_form = new DocListUploader.HiddenForm();
                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                                this.Hide();
                                hidden_form.ShowDialog();
                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                                break;
                            }

                            if (count != 74)
                            {
                                // continue in a do-while jumps to the loop condition; count is
                                // positive here, so the next chunk is read.
                                continue;
                            }
                        }

                        // Reached only when count is 0 or 74: either the body ended without an
                        // accepted read, or the login was rejected.
                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));

                        if (count == 74) //74 = J invalid username password combo
                        {
                            // A rejected login is not counted and not retried; the form stays open
                            // so the entry can be corrected.
                            MessageBox.Show(LocRM.GetString("strMessage_Invalid_Accn_1_1"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Refresh(); }));
                            break;
                        }

                        // Every other end of body counts as a failure. Example from an OK click:
                        // Login_First raises the count to 1 and calls Login_Retry. Each failing
                        // Login_Retry adds one, shows the retry message and calls itself, and the
                        // call that reaches 5 shows the limit message and exits.
                        intLoginAttempts++;

                        if (intLoginAttempts >= 5)
                        {
                            // The limit message includes the typed user name between its localized
                            // parts.
                            MessageBox.Show(     LocRM.GetString("strMessage_Login_Attempts_1_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_2_10")
                                            + txtUserName.Text
                                            + LocRM.GetString("strMessage_Login_Attempts_3_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_4_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_5_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_6_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_7_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_8_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_9_10"),
                            LocRM.GetString("strMessage_Login_Attempts_10_10"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                            // RESET THE PERSIST PROPERTIES AS IF THEY CAN'T CONNECT WE DON'T WANT A LOOP!
                            Properties.Settings.Default.rem_pass = false;
                            // Clearing rem_pass, rem_auto_start and rem_auto_min changes only the
                            // saved settings. The check boxes and any Startup shortcut keep their
                            // current state during this run.
                            Properties.Settings.Default.rem_auto_start = false;
                            Properties.Settings.Default.rem_auto_min = false;
                            Properties.Settings.Default.Save();
                            // Exit ends the message loop, but control still returns up through
                            // every nested Login_Retry call and into Login_First, each of which
                            // resets the progress bar as it unwinds.
                            System.Windows.Forms.Application.Exit();

                        }
                        else
                        {
                            // Shows the number of failed attempts so far before trying again.
                            MessageBox.Show( LocRM.GetString("strMessage_Retry_Login_1_6") + "\r\n\r\n"
                                           + LocRM.GetString("strMessage_Retry_Login_2_6") + "\r\n\r\n"
                                           + LocRM.GetString("strMessage_Retry_Login_3_6") + intLoginAttempts
                                           + LocRM.GetString("strMessage_Retry_Login_4_6")
                                           , LocRM.GetString("strMessage_Retry_Login_5_6"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // RESET THE PERSIST PROPERTIES AS IF THEY CAN'T CONNECT WE DON'T WANT A LOOP!
                            Properties.Settings.Default.rem_pass = false;
                            Properties.Settings.Default.rem_auto_start = false;
                            Properties.Settings.Default.rem_auto_min = false;
                            Properties.Settings.Default.Save();
                            // Recursive call: each retry nests one more stack frame and keeps its
                            // own HTTP response open. The finally blocks close those responses
                            // only as the calls unwind.
                            Login_Retry();

                            // Runs after the nested attempt returns. count is still 0 here, so the
                            // do-while ends and this call's finally closes its response.
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Refresh(); }));

                        } // close inner if else

                    } while (count > 0);

                }
                catch (UriFormatException)
                {
                    Properties.Settings.Default.Ads_Var = "http://www.vendor.example/store/images/affiliates/ad_redirect_90.html"; // Switch Affiliates upon detecting the WelleTix server is offline
                    Properties.Settings.Default.Save();

                    progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                    this.Hide();
                }
                catch (Exception ex)
                {
                    // Catches file, XML, parse and second-request errors from the read loop. The
                    // form stays visible and no attempt is counted.
                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                } // close trycatch response
                finally
                {
                    // Runs on every exit from the read loop, including break, return and both
                    // catches, and closes the response stream to release the connection.
                    if (rsp != null) { rsp.GetResponseStream().Close(); }
                    if (fs != null) { fs.Close(); }
                }// close try catch finally

            }
            catch (Exception ex)
            {
                // Reached for failures before the read loop, such as a malformed URL or a
                // GetResponse error.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }// close overall try catch
        } // close method

        /// <summary>
        /// Both the OK button and the Enter key (the form's AcceptButton) start a login here.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Login_First();
        } // close btnok click

        /// <summary>
        /// Entry point of a login. It follows the same steps as Login_Retry, except for the
        /// progress values, a limit of ten, and a different set of trial counts parsed before the
        /// checks. A failed read increments intLoginAttempts and hands over to Login_Retry instead
        /// of retrying itself, and this first failure does not clear the remembered settings.
        /// Errors inside the read loop are shown with a localized error prefix.
        /// </summary>
        private void Login_First()
        {
            string username, password;

            FileStream fs = null;

            string line1, line2, town, state, postcode, country, __y, _c;
            int __x;

            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Refresh(); }));
            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 20; }));

            username = "YOUR_SERVICE_USER";
            password = "YOUR_SERVICE_PASSWORD";


            fs = null;

            try
            {
                string url = @"http://www.vendor.example/members/http_auth_user_pass_CC5.php?user=" + txtUserName.Text + "&slogin=Login";
                HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(url);

                WebProxy myProxy = new WebProxy();
                wReq.Method = "GET";
                wReq.Timeout = 60000; // 60 Seconds
                NetworkCredential myCred = new NetworkCredential(username, password);
                wReq.Credentials = myCred;

                wReq.Proxy = myProxy;
                wReq.KeepAlive = true;

                // A failure here reaches the outermost catch with the plain exception message, not
                // the localized prefix used for the read loop.
                WebResponse rsp = wReq.GetResponse();

                // 35 marks the arrival of the response; Login_Retry sets 100 at the same point.
                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 35; }));

                try
                {
                    Stream responseStream = rsp.GetResponseStream();

                    int count = 0;
                    do
                    {
                        byte[] buf = new byte[1024];

                        count = responseStream.Read(buf, 0, buf.Length); // here we read 1024 bytes at a time
                        System.Threading.Thread.Sleep(400);

                        if (count != 0)
                        {
                            // Accepted path. The steps match Login_Retry, though several locals
                            // are numbered differently, for example _C_FIRSTMENTIONED067 holds
                            // sm_can_ads here.
                            if (count == 31)
                            {

                                /////// THIS CODE UPDATES SAFS CONFIG WITH ENTERED LOGIN AND PASS //////

                                string exePath = Application.StartupPath;
                                // Each XML file in this path is loaded fully, closed, then
                                // rewritten with FileMode.Create, so the truncation loses nothing
                                // the loaded document holds.
                                string filename = exePath + @"\" + "safs_config.xml";
                                FileStream fs2 = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument xmldoc = new XmlDocument();
                                xmldoc.Load(fs2);
                                fs2.Close();
                                XmlNodeList node_s = xmldoc.GetElementsByTagName("config");
                                // Same layout rule as in Load: the first config element, its first
                                // child, then the user and pass elements.
                                node_s[0].FirstChild.SelectSingleNode("user").InnerText = txtUserName.Text;

                                //Persist password or not?
                                if (chkRemPass.Checked)
                                {
                                    node_s[0].FirstChild.SelectSingleNode("pass").InnerText = txtPassword.Text;
                                    Properties.Settings.Default.rem_pass = true;
                                    Properties.Settings.Default.Save();
                                }
                                else
                                {
                                    node_s[0].FirstChild.SelectSingleNode("pass").InnerText = "";
                                    Properties.Settings.Default.rem_pass = false;
                                    Properties.Settings.Default.Save();
                                }

                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 20; }));

                                FileStream fs3 = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                xmldoc.Save(fs3);

                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 65; }));

                                fs2.Dispose();

                                fs3.Close();
                                fs3.Dispose();

                                /////// THIS CODE DOWNLOADS AND FORMATS AND SAVES THE CUSTOMER XML FILES //////

                                try
                                {
                                    FileStream fs4 = null;

                                    // Same customer query as in Login_Retry, keyed by the escaped
                                    // user name.
                                    var url2 = @"http://www.vendor.example/members/http_xml_MySQL_Query_ISO_CC5.php?sql=SELECT+*+FROM+CubeCart_customer+WHERE+email='" + SqlValue(txtUserName.Text) + "'+&out=y";
                                    HttpWebRequest wReq2 = (HttpWebRequest)WebRequest.Create(url2);
                                    wReq2.Method = "GET";
                                    NetworkCredential myCred2 = new NetworkCredential(username, password);
                                    wReq2.Credentials = myCred2;
                                    var rsp2 = wReq2.GetResponse();

                                    fs4 = new FileStream(exePath + @"\" + "web_safs_config.xml", FileMode.Create);
                                    CopyData(rsp2.GetResponseStream(), fs4);
                                    if (rsp2 != null) { rsp2.GetResponseStream().Close(); }
                                    if (fs4 != null) { fs4.Close(); }

                                }
                                catch (Exception ex)
                                {
                                    // Returning here leaves the form visible with the new user
                                    // entry saved and no attempt counted.
                                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }

                                //////////// USER ATTRIBUTES ///////
                                // Strings all have _FIRSTMENTIONED hard numbered _0 #_1 >>, Used for tracing location of error >> 0->A->B->C->D->E etc >> A1->A2 >>A2.1 >>AA//

                                var _C_FIRSTMENTIONED013 = exePath + @"\" + "web_safs_config.xml"; //Local web_safs_config c File
                                FileStream _C_FIRSTMENTIONED014 = new FileStream(_C_FIRSTMENTIONED013, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED015 = new XmlDocument();
                                _C_FIRSTMENTIONED015.Load(_C_FIRSTMENTIONED014);
                                XmlNodeList _C_FIRSTMENTIONED016 = _C_FIRSTMENTIONED015.GetElementsByTagName("config");

                                var _C_FIRSTMENTIONED019 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("email").InnerText;
                                var _C_FIRSTMENTIONED021 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("title").InnerText;
                                var _C_FIRSTMENTIONED023 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("first_name").InnerText;
                                var _C_FIRSTMENTIONED027 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("last_name").InnerText;
                                var _C_FIRSTMENTIONED029 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("customer_id").InnerText;
                                var _C_FIRSTMENTIONED031 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("current_version").InnerText;
                                var _C_FIRSTMENTIONED033 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("new_version").InnerText;
                                var _C_FIRSTMENTIONED035 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("SC_Web").InnerText;
                                var _C_FIRSTMENTIONED037 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("OC_Web").InnerText;
                                var _C_FIRSTMENTIONED039 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("PC_Web").InnerText;
                                var _C_FIRSTMENTIONED041 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("GC_Web").InnerText;
                                var _C_FIRSTMENTIONED043 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FC_Web").InnerText;
                                var _C_FIRSTMENTIONED045 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("SM_Web").InnerText;
                                var _C_FIRSTMENTIONED047 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("check_updates").InnerText;
                                var _C_FIRSTMENTIONED049 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("order_count").InnerText;
                                var _C_FIRSTMENTIONED051 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_oc").InnerText;
                                var _C_FIRSTMENTIONED053 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_gc").InnerText;
                                var _C_FIRSTMENTIONED055 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_fc").InnerText;
                                var _C_FIRSTMENTIONED057 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_sc").InnerText;
                                var _C_FIRSTMENTIONED059 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("trial_sm").InnerText;
                                var _C_FIRSTMENTIONED061 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("runt_sm").InnerText;
                                var _C_FIRSTMENTIONED063 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("last_sm_ord").InnerText;
                                var _C_FIRSTMENTIONED065 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("ads").InnerText;

                                //Added For Google Doc Username/ Password and FTP stuff
                                var _C_FIRSTMENTIONED067 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("sm_can_ads").InnerText;
                                var _C_FIRSTMENTIONED081 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_SVR").InnerText;
                                var _C_FIRSTMENTIONED083 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_FLD").InnerText;
                                var _C_FIRSTMENTIONED085 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_USN").InnerText;
                                var _C_FIRSTMENTIONED087 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("FTP_PAS").InnerText;
                                var _C_FIRSTMENTIONED089 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("GD_USN").InnerText;
                                var _C_FIRSTMENTIONED091 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("GD_PAS").InnerText;
                                var _C_FIRSTMENTIONED093 = _C_FIRSTMENTIONED016[0].FirstChild.SelectSingleNode("models").InnerText; //CONTROLS SPECIAL DOC FCNS FOR SPECIFIC SCANNER MODELS

                                _C_FIRSTMENTIONED014.Close();
                                _C_FIRSTMENTIONED014.Dispose();

                                var _C_FIRSTMENTIONED069 = exePath + @"\" + "safs_config.xml"; //This is the targeted local file
                                // Reopened from disk for the second write, so the document starts
                                // from the user and pass values saved just above.
                                FileStream _C_FIRSTMENTIONED070 = new FileStream(_C_FIRSTMENTIONED069, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED071 = new XmlDocument();
                                _C_FIRSTMENTIONED071.Load(_C_FIRSTMENTIONED070);
                                XmlNodeList _C_FIRSTMENTIONED072 = _C_FIRSTMENTIONED071.GetElementsByTagName("config");

                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("email").InnerText = _C_FIRSTMENTIONED019;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("title").InnerText = _C_FIRSTMENTIONED021;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("firstName").InnerText = _C_FIRSTMENTIONED023;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("lastName").InnerText = _C_FIRSTMENTIONED027;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("customer_id").InnerText = _C_FIRSTMENTIONED029;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("current_version").InnerText = _C_FIRSTMENTIONED031;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("new_version").InnerText = _C_FIRSTMENTIONED033;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("SC_Web").InnerText = _C_FIRSTMENTIONED035;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("OC_Web").InnerText = _C_FIRSTMENTIONED037;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("PC_Web").InnerText = _C_FIRSTMENTIONED039;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("GC_Web").InnerText = _C_FIRSTMENTIONED041;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("FC_Web").InnerText = _C_FIRSTMENTIONED043;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("SM_Web").InnerText = _C_FIRSTMENTIONED045;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("ads").InnerText = _C_FIRSTMENTIONED065;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("sm_can_ads").InnerText = _C_FIRSTMENTIONED067;
                                _C_FIRSTMENTIONED072[0].FirstChild.SelectSingleNode("check_updates").InnerText = _C_FIRSTMENTIONED047;

                                _C_FIRSTMENTIONED070.Close();

                                var _C_FIRSTMENTIONED073 = new FileStream(_C_FIRSTMENTIONED069, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                _C_FIRSTMENTIONED071.Save(_C_FIRSTMENTIONED073);

                                _C_FIRSTMENTIONED070.Dispose();
                                _C_FIRSTMENTIONED073.Close();
                                _C_FIRSTMENTIONED073.Dispose();

                                //resave upgraded settings
                                Properties.Settings.Default.SC_Int = _C_FIRSTMENTIONED035;
                                Properties.Settings.Default.OC_Int = _C_FIRSTMENTIONED037;
                                Properties.Settings.Default.PC_Int = _C_FIRSTMENTIONED039;
                                Properties.Settings.Default.GC_Int = _C_FIRSTMENTIONED041;
                                Properties.Settings.Default.FC_Int = _C_FIRSTMENTIONED043;
                                Properties.Settings.Default.SM_Int = _C_FIRSTMENTIONED045;
                                // Ads_Var receives sm_can_ads, as in Login_Retry.
                                Properties.Settings.Default.Ads_Var = _C_FIRSTMENTIONED067;
                                Properties.Settings.Default.G_user = _C_FIRSTMENTIONED089;
                                Properties.Settings.Default.G_pass = _C_FIRSTMENTIONED091;
                                Properties.Settings.Default.FTP_Addr = _C_FIRSTMENTIONED081;
                                Properties.Settings.Default.FTP_Fold = _C_FIRSTMENTIONED083;
                                Properties.Settings.Default.FTP_UN = _C_FIRSTMENTIONED085;
                                Properties.Settings.Default.FTP_PW = _C_FIRSTMENTIONED087;
                                Properties.Settings.Default.Save();


                                //////// ABBYY Special Doc functionality marker ////

                                var _C_FIRSTMENTIONED0071 = exePath + @"\" + "ctrl.xml"; //This is the targeted local file // Control File
                                // Only models in ctrl.xml changes. The file must already exist, or
                                // FileNotFoundException ends the login in the catch below.
                                FileStream _C_FIRSTMENTIONED097 = new FileStream(_C_FIRSTMENTIONED0071, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED212 = new XmlDocument();
                                _C_FIRSTMENTIONED212.Load(_C_FIRSTMENTIONED097);
                                XmlNodeList _C_FIRSTMENTIONED220 = _C_FIRSTMENTIONED212.GetElementsByTagName("config");

                                _C_FIRSTMENTIONED220[0].FirstChild.SelectSingleNode("models").InnerText = _C_FIRSTMENTIONED093; // Specific GXXXX models //

                                _C_FIRSTMENTIONED097.Close();
                                var _C_FIRSTMENTIONED112 = new FileStream(_C_FIRSTMENTIONED0071, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                _C_FIRSTMENTIONED212.Save(_C_FIRSTMENTIONED112);
                                _C_FIRSTMENTIONED097.Dispose();
                                _C_FIRSTMENTIONED112.Close();
                                _C_FIRSTMENTIONED112.Dispose();


                                //////// END ABBYY Special Doc functionality marker ////


                                System.IO.File.Delete(_C_FIRSTMENTIONED013);


                                //////////// ADDRESS ATTRIBUTES ///////

                                try
                                {
                                    FileStream fs5 = null;

                                    // Address lookup keyed by customer_id. The reply overwrites
                                    // the web_safs_config.xml name that was just deleted.
                                    var __url = @"http://www.vendor.example/members/http_xml_MySQL_Query_ISO_ADDR_CC5.php?sql=SELECT+*+FROM+CubeCart_addressbook+WHERE+customer_id='" + SqlValue(_C_FIRSTMENTIONED029) + "'+&out=y";
                                    HttpWebRequest __wReq = (HttpWebRequest)WebRequest.Create(__url);
                                    __wReq.Method = "GET";
                                    NetworkCredential __myCred = new NetworkCredential(username, password);
                                    __wReq.Credentials = __myCred;
                                    var __rsp = __wReq.GetResponse();
                                    fs5 = new FileStream(exePath + @"\" + "web_safs_config.xml", FileMode.Create);
                                    CopyData(__rsp.GetResponseStream(), fs5);
                                    if (__rsp != null) { __rsp.GetResponseStream().Close(); }
                                    if (fs5 != null) { fs5.Close(); }


                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }

                                var _C_FIRSTMENTIONED0711 = exePath + @"\" + "web_safs_config.xml"; //Local c file with the downloaded address
                                var _C_FIRSTMENTIONED098 = new FileStream(_C_FIRSTMENTIONED0711, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED213 = new XmlDocument();
                                _C_FIRSTMENTIONED213.Load(_C_FIRSTMENTIONED098);
                                XmlNodeList _C_FIRSTMENTIONED221 = _C_FIRSTMENTIONED213.GetElementsByTagName("config");

                                //Strings redefined from above

                                _C_FIRSTMENTIONED021 = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("title").InnerText;
                                _C_FIRSTMENTIONED023 = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("first_name").InnerText;
                                _C_FIRSTMENTIONED027 = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("last_name").InnerText;

                                line1 = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("line1").InnerText;
                                line2 = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("line2").InnerText;
                                town = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("town").InnerText;
                                state = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("state").InnerText;
                                postcode = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("postcode").InnerText;
                                country = _C_FIRSTMENTIONED221[0].FirstChild.SelectSingleNode("country").InnerText;

                                _C_FIRSTMENTIONED098.Close();
                                _C_FIRSTMENTIONED098.Dispose();

                                var _C_FIRSTMENTIONED074 = exePath + @"\" + "safs_config.xml"; //This is the targeted local file // Main Config
                                FileStream _C_FIRSTMENTIONED075 = new FileStream(_C_FIRSTMENTIONED074, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                XmlDocument _C_FIRSTMENTIONED076 = new XmlDocument();
                                _C_FIRSTMENTIONED076.Load(_C_FIRSTMENTIONED075);
                                XmlNodeList _C_FIRSTMENTIONED077 = _C_FIRSTMENTIONED076.GetElementsByTagName("config");


                                // The name fields come from the address book entry and replace the
                                // customer-record values written to this file a moment earlier.
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("title").InnerText = _C_FIRSTMENTIONED021;
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("firstName").InnerText = _C_FIRSTMENTIONED023;
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("lastName").InnerText = _C_FIRSTMENTIONED027;

                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("add_1").InnerText = line1;
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("add_2").InnerText = line2;
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("town").InnerText = town;
                                // state is stored as county, as in Login_Retry.
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("county").InnerText = state;
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("postcode").InnerText = postcode;
                                _C_FIRSTMENTIONED077[0].FirstChild.SelectSingleNode("country").InnerText = country;

                                _C_FIRSTMENTIONED070.Close();

                                var _C_FIRSTMENTIONED079 = new FileStream(_C_FIRSTMENTIONED074, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                _C_FIRSTMENTIONED076.Save(_C_FIRSTMENTIONED079);

                                _C_FIRSTMENTIONED075.Dispose();
                                _C_FIRSTMENTIONED079.Close();
                                _C_FIRSTMENTIONED079.Dispose();

                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 85; }));

                                // Additional bits to activate correct trial or scan process


                                //////////////THESE LOCAL VARIABLES TAKE LOCAL VARS TO STRINGS AND THEN CONVERT STRINGS INTO INTEGERS ////// INS- INTEGER SC_Int ETC... IT CARRIES THE WEB SERVER "INTEGERS" INTO THE LOCAL INTEGER VARIABLES - MESSY BUT WORKS
                                int __h1 = Convert.ToInt16(_C_FIRSTMENTIONED055); // trial fc
                                // Parsed with Convert.ToInt16: non-numeric text or values outside
                                // -32768..32767 throw and end the login in the catch below.
                                // Login_Retry parses the oc pair instead of these fc, gc and sc
                                // pairs.
                                int __i1 = Convert.ToInt16(_C_FIRSTMENTIONED043); // remaining fc
                                int __k1 = Convert.ToInt16(_C_FIRSTMENTIONED053); // trial gc
                                int __l1 = Convert.ToInt16(_C_FIRSTMENTIONED041); // remaining gc
                                int __n1 = Convert.ToInt16(_C_FIRSTMENTIONED057); // trial sc
                                int __o1 = Convert.ToInt16(_C_FIRSTMENTIONED035); // remaining sc
                                int __s1 = Convert.ToInt32(_C_FIRSTMENTIONED049); // upon activation this 0 or >
                                _c = Properties.Settings.Default.Entitle_Int;
                                int __u1 = Convert.ToInt32(_c);
                                int __v1 = Convert.ToInt32(_C_FIRSTMENTIONED061); // runtime for sm


                                /////// CUSTOMER LOGIN WE CAN HAVE TRIAL OR EXPIRED TRIAL /////////

                                //if cart says No Orders
                                if (_C_FIRSTMENTIONED049 == "0")
                                {
                                    // Same trial branch as in Login_Retry; only the exact text "0"
                                    // enters it.
                                    Properties.Settings.Default.Entitle_Int = _C_FIRSTMENTIONED059;
                                    Properties.Settings.Default.Save();

                                    progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));

                                    int z1 = Int32.Parse(_C_FIRSTMENTIONED045);
                                    int z2 = Int32.Parse(_C_FIRSTMENTIONED059);

                                    if (z1 < z2)
                                    {

                                        _google_docs_hidden = new DocListUploader.HiddenForm(this);
                                        // ShowDialog blocks until HiddenForm closes, and only then
                                        // is the login form hidden.
                                        _google_docs_hidden.ShowDialog();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                                        this.Hide();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                                        break;
                                    }
                                    if (z1 >= z2)
                                    {
                                        System.Windows.Forms.MessageBox.Show(

                                        (LocRM.GetString("strMessage_Trial_Expired_1_5")) + _C_FIRSTMENTIONED059
                                    + (LocRM.GetString("strMessage_Trial_Expired_2_5")) + "\n\r\n\r"
                                    + (LocRM.GetString("strMessage_Trial_Expired_3_5")) + "\n\r\n\r"

                                     + (LocRM.GetString("strMessage_Trial_Expired_4_5")), (LocRM.GetString("strMessage_Trial_Expired_5_5")),
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        System.Diagnostics.Process.Start("http://www.vendor.example/scan2maintenance");

                                        System.IO.File.Delete(exePath + @"\" + "web_safs_config.xml");
                                        System.Windows.Forms.Application.Exit();
                                        break;
                                    }

                                }

                                //IF CART HAS VARIABLE "orders>0" - WE MAY BE USED /
                                if (__s1 >= 1)
                                {
                                    // The entitlement is order_count times runt_sm, e.g. 2 × 45 =
                                    // 90, stored as text and compared with SM_Web below.
                                    __x = __s1 * __v1;
                                    __y = Convert.ToString(__x);

                                    Properties.Settings.Default.Entitle_Int = __y;
                                    Properties.Settings.Default.Save();

                                    progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));

                                    int o1 = Int32.Parse(__y);
                                    int z1 = Int32.Parse(_C_FIRSTMENTIONED045);

                                    // With an entitlement of 90 and SM_Web 89, 1 > 0 opens
                                    // HiddenForm; SM_Web 90 gives 0 and takes the expired path.
                                    if ((o1 - z1) > 0)
                                    {
                                        _google_docs_hidden = new DocListUploader.HiddenForm(this);
                                        _google_docs_hidden.ShowDialog();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                                        this.Hide();

                                        progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                                        break;
                                    }

                                    System.Windows.Forms.MessageBox.Show(
                                        (LocRM.GetString("strMessage_Trial_Expired_1_5")) + __y
                                        + (LocRM.GetString("strMessage_Trial_Expired_2_5")) + "\n\r\n\r"
                                        + (LocRM.GetString("strMessage_Trial_Expired_3_5")) + "\n\r\n\r"
                                        + (LocRM.GetString("strMessage_Trial_Expired_4_5")), (LocRM.GetString("strMessage_Trial_Expired_5_5")),
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    System.Diagnostics.Process.Start("http://www.vendor.example/scan2maintenance");

                                    System.IO.File.Delete(exePath + @"\" + "web_safs_config.xml");
                                    System.Windows.Forms.Application.Exit();
                                    break;
                                }

                                // Fallback for an order_count that is neither "0" nor at least 1.
                                // The login form is hidden before the dialog, and HiddenForm is
                                // created with its parameterless constructor.
                                DocListUploader.HiddenForm hidden_form = new DocListUploader.HiddenForm();
                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                                this.Hide();
                                hidden_form.ShowDialog();
                                progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                                break;
                            }

                            if (count != 74)
                            {
                                continue;
                            }
                        }

                        if (count == 74) //74 = J invalid username password combo
                        {
                            // A rejected login is neither counted nor retried; the user can
                            // correct the entry and press OK again.
                            MessageBox.Show(LocRM.GetString("strMessage_Invalid_Accn_1_1"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Refresh(); }));
                            break;
                        }

                        // Shared counter; the Login_Retry comments trace how it climbs through the
                        // retry chain.
                        intLoginAttempts++;

                        // The limit here is ten, while Login_Retry applies five to the same
                        // counter. Unlike Login_Retry, this branch exits without clearing the
                        // remembered settings.
                        if (intLoginAttempts >= 10)
                        {
                            MessageBox.Show( LocRM.GetString("strMessage_Login_Attempts_1_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_2_10")
                                            + txtUserName.Text
                                            + LocRM.GetString("strMessage_Login_Attempts_3_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_4_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_5_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_6_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_7_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_8_10")
                                            + "\r\n\r\n"
                                            + LocRM.GetString("strMessage_Login_Attempts_9_10")
                            , LocRM.GetString("strMessage_Login_Attempts_10_10"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                            System.Windows.Forms.Application.Exit();

                        }
                        else
                        {
                            intLoginReTryAttempts++;

                            // Hands over to Login_Retry, which makes a fresh request and continues
                            // the attempt chain. The remembered settings are not cleared for this
                            // first failure.
                            Login_Retry();

                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 0; }));
                            progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Refresh(); }));

                        } // close inner if else

                    } while (count > 0);

                }
                catch (UriFormatException)
                {
                    Properties.Settings.Default.Ads_Var = "http://www.vendor.example/store/images/affiliates/ad_redirect_90.html"; // Switch Affiliates upon detecting the WelleTix server is offline
                    Properties.Settings.Default.Save();

                    progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = 100; }));
                    this.Hide();
                }
                catch (Exception ex)
                {
                    // Errors inside the read loop, such as files, XML, number parsing and the
                    // customer and address downloads, are shown with the localized prefix. The
                    // form stays visible and no attempt is counted.
                    MessageBox.Show(   (LocRM.GetString("strMessage_404_Error_1_2")) + "\r\n\r\n" 
                                     + (LocRM.GetString("strMessage_404_Error_2_2")) + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                } // close trycatch response
                finally
                {
                    if (rsp != null) { rsp.GetResponseStream().Close(); }
                    if (fs != null) { fs.Close(); }
                }// close try catch finally

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }// close overall try catch
        } // close method

        /// <summary>
        /// Copies FromStream to ToStream in 4096-byte blocks until Read returns 0. It neither
        /// flushes nor closes either stream, so the caller closes both. An empty source writes
        /// nothing and leaves the target as it was created.
        /// </summary>
        private void CopyData(Stream FromStream, Stream ToStream) {
            int numbytes;

            byte[] buf = new byte[4096];
            // Read may return fewer than 4096 bytes. Only numbytes bytes are written each time, so
            // a short last block is not padded.
            numbytes = FromStream.Read(buf, 0, buf.Length);

            while (numbytes > 0) {
                ToStream.Write(buf, 0, numbytes);
                numbytes = FromStream.Read(buf, 0, buf.Length);
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread 200 ms after Load starts the timer. It marshals this.Hide
        /// to the UI thread through whatever form is active, then stops the timer. If no form of
        /// the application is active at that moment, ActiveForm is null, nothing is invoked and the
        /// timer still stops, so the login form stays visible.
        /// </summary>
        public void trigger_scan_job_Elapsed(Object source, EventArgs e)
        {
            System.Windows.Forms.Form.ActiveForm?.Invoke(new MethodInvoker(delegate { this.Hide(); }));
            // Stops after the first run; otherwise AutoReset, which defaults to true, would raise
            // Elapsed again every 200 ms.
            trigger_scan_job.Stop();
        } // close trigger

        /// <summary>
        /// Same pattern with the 500 ms timer: Login_First runs on the UI thread through the active
        /// form's Invoke, which blocks this pool thread until the login returns.
        /// </summary>
        public void auto_login_wait_Elapsed(Object source, EventArgs e)
        {
            System.Windows.Forms.Form.ActiveForm?.Invoke(new MethodInvoker(delegate { Login_First(); }));
            auto_login_wait.Stop();
        } // close login autos


        /// <summary>
        /// Fills the user name and password from safs_config.xml. When auto start is ticked, it
        /// then waits 500 ms, logs in during Load and starts the timer that hides the form.
        /// </summary>
        private void frmLogin_Load(object sender, System.EventArgs e)
        {
            try
            {
                string exePath = Application.StartupPath;
                string filename = exePath + @"\" + "safs_config.xml";
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(fs);
                XmlNodeList node_s = xmldoc.GetElementsByTagName("config");

                // Reads the same user and pass elements that an accepted login writes. An empty
                // pass means Remember password was off at the last accepted login.
                txtUserName.Text = node_s[0].FirstChild.SelectSingleNode("user").InnerText;
                txtPassword.Text = node_s[0].FirstChild.SelectSingleNode("pass").InnerText;
                fs.Close();
                fs.Dispose();
            } // close persist prop load
            catch (Exception ex)
            {
                // Any failure to read the file is shown as the full exception text. Load then
                // carries on with empty or partly filled boxes.
                MessageBox.Show(ex.ToString());
            }

            // Auto start depends on the saved rem_auto_start value, which InitializeComponent
            // restored into the check box.
            if (chkRemAutoStart.Checked)
            {
                // Blocks the UI thread for 500 ms before the form is first shown.
                System.Threading.Thread.Sleep(500);
                // Runs synchronously inside Load, before the form becomes visible. A Hide inside
                // Login_First does not keep the form hidden, because WinForms finishes showing it
                // after Load returns; the timer below hides it again 200 ms later.
                Login_First();
                trigger_scan_job.Start();
                // The handler is attached right after Start. The first Elapsed comes 200 ms later,
                // so the handler is in place in time.
                trigger_scan_job.Elapsed += new System.Timers.ElapsedEventHandler(trigger_scan_job_Elapsed);

            } // close if chkremautostart

        } // close frmlogin load

        /// <summary>
        /// Opens the registration page through the shell's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/store/index.php?_a=register");
        }


        /// <summary>
        /// Wired to the picture box's Click event in InitializeComponent; it has no effect.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the progress bar's Click event in InitializeComponent; it has no effect.
        /// </summary>
        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Mirrors the box into rem_auto_min and saves at once. It runs on user clicks and on code
        /// changes to Checked, but not on the initial restore in InitializeComponent.
        /// </summary>
        private void chkRemAutoMin_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRemAutoMin.Checked)
            { Properties.Settings.Default.rem_auto_min = true;
            Properties.Settings.Default.Save();
            }
            else
            { Properties.Settings.Default.rem_auto_min = false;
            Properties.Settings.Default.Save(); 
            }

            
        }

        /// <summary>
        /// Ticking saves rem_auto_start, ticks Remember password and creates the Startup shortcut.
        /// Unticking saves false and deletes each Startup shortcut whose target ends with this
        /// executable's file name.
        /// </summary>
        private void chkRemAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRemAutoStart.Checked)
            {
            Properties.Settings.Default.rem_auto_start = true;
            Properties.Settings.Default.Save();
            // Setting Checked from code raises chkRemPass_CheckedChanged. Its ticked branch does
            // not touch this box, so the two handlers cannot call each other in a loop.
            chkRemPass.Checked = true;
            // Runs on every tick, rewriting the same shortcut if it already exists.
            CreateStartupFolderShortcut(); 
            }
            else
            {
            Properties.Settings.Default.rem_auto_start = false;
            Properties.Settings.Default.Save();
            // Passes only the file name, e.g. Foo.exe, so shortcuts to any path ending in that
            // name are removed.
            DeleteStartupFolderShortcuts(Path.GetFileName(Application.ExecutablePath));
            }


        }

        /// <summary>
        /// Ticking saves rem_pass. Unticking first unticks auto start, whose handler saves false
        /// and deletes the Startup shortcuts, then saves rem_pass as false. The password stored in
        /// safs_config.xml changes only at the next accepted login.
        /// </summary>
        private void chkRemPass_CheckedChanged(object sender, EventArgs e)
        {
        if (chkRemPass.Checked)
            { Properties.Settings.Default.rem_pass = true;
              Properties.Settings.Default.Save();
            }
            else
            {   chkRemAutoStart.Checked = false;
                // The auto start handler runs before this save. If auto start was already off,
                // setting Checked to false raises no event and no shortcut is touched.
                Properties.Settings.Default.rem_pass = false;
                Properties.Settings.Default.Save(); 
            }

        }
    } // close class
} // close namespace
