/*
 * Part of a Windows Forms options window. It adjusts the window's class style, owner-draws the tab
 * headers, and manages autostart shortcuts in the user's Startup folder: it creates one for the
 * running executable and deletes any shortcut that resolves to a given exe name. A customer id
 * read from a local XML config is saved into the application settings. Read_Scanner_SQL relies on
 * that stored id to download scanner records into my_scanners.xml and bind them to a grid, using
 * Invoke for every control access so it can run off the UI thread. Timer handlers poll shared
 * flags (m_bDirty with m_Sb, and ShouldCloseNow) to post notifications and close the form, a
 * background thread shows a modal wait dialog, and failures are appended to a timestamped
 * ErrorLog.txt by the nested CreateLogFiles class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using IWshRuntimeLibrary;
using Shell32;
using System.Net;
using System.Xml;
using System.Threading;

	using System.Data.Common;
	using System.Data.SqlClient;

namespace DocListUploader
{
    public partial class OptionsForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Adds the CP_NOCLOSE_BUTTON bit to the window class style whenever the base parameters
        /// are requested; the bitwise OR keeps every bit the base form already set.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }
        // Events ***********************************************************************
        #region private_void_ChangeTabColor
        private void ChangeTabColor(object sender, DrawItemEventArgs e)
        {
            // Owner-draw handler for the tabControl1 headers: each header is filled black and its
            // text drawn in yellow, so despite their names TxtBrush paints the background and
            // BackBrush paints the text.
            Brush TxtBrush;
            Font TabFont;

            TxtBrush = new SolidBrush(Color.Black);

            Brush BackBrush;
            BackBrush = new SolidBrush(Color.Yellow);

            // The selected tab gets a new bold italic font built from e.Font, while other tabs
            // borrow e.Font itself, which is why only the created font is disposed further down.
            if (e.Index == tabControl1.SelectedIndex)
            {
                TabFont = new Font(e.Font, FontStyle.Bold | FontStyle.Italic);
            }
            else
            {
                TabFont = e.Font;
            }

            // TabPage
            String TabName;
            TabName = tabControl1.TabPages[e.Index].Text;//Text of the Tab            

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
                        
            e.Graphics.FillRectangle(TxtBrush, e.Bounds);
            Rectangle r = e.Bounds;
            // The text rectangle moves down 3 pixels and loses 3 in height so its bottom edge
            // stays fixed; bounds (0,0,80,20) become (0,3,80,17), with the text centred
            // horizontally in it.
            r = new Rectangle(r.X, r.Y + 3, r.Width, r.Height - 3);

            e.Graphics.DrawString(TabName, TabFont, BackBrush, r, sf);
            sf.Dispose();

            // Both branches dispose the two brushes; only the selected branch also disposes
            // TabFont, because in the other branch it is e.Font, which belongs to the caller.
            if (e.Index == tabControl1.SelectedIndex)
            {
                TabFont.Dispose();
                TxtBrush.Dispose();
                BackBrush.Dispose();
            }
            else
            {
                TxtBrush.Dispose();
                BackBrush.Dispose();
            }
        }
        #endregion

        #region public_void_CreateStartupFolderShortcut
        public void CreateStartupFolderShortcut()
        {
            // The shortcut name comes from Application.ProductName, so repeated calls target the
            // same .lnk path; it launches the running executable with its startup folder as the
            // working directory.
            WshShell shell = new WshShellClass();
            IWshShortcut scut;
            string startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

            // Create the shortcut
            scut = (IWshShortcut)shell.CreateShortcut(startupFolderPath + "\\" + Application.ProductName + ".lnk");
            scut.TargetPath = Application.ExecutablePath;
            scut.WorkingDirectory = Application.StartupPath;
            scut.Description = "WelleTix - Scan2Maintenance Autostart";
            scut.Save();

        }
        #endregion

        #region public_string_GetShortcutTargetFile
        public string GetShortcutTargetFile(string shortcutFilename)
        {
            // Resolves a .lnk through the Shell namespace: the folder is opened by directory, the
            // item is found by file name, and its link object's Path is the target. ParseName
            // gives null when no such item exists, and that case returns an empty string.
            string pathOnly = Path.GetDirectoryName(shortcutFilename);
            string filenameOnly = Path.GetFileName(shortcutFilename);

            Shell32.Shell shell = new Shell32.ShellClass();
            Shell32.Folder folder = shell.NameSpace(pathOnly);
            Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
            if (folderItem != null)
            {
                Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)folderItem.GetLink;
                return link.Path;
            }

            return string.Empty;    // Not found
        }
        #endregion

        #region public_void_DeleteStartupFolderShortcuts
        public void DeleteStartupFolderShortcuts(string targetExeName)
        {
            // Every .lnk in the Startup folder is resolved and deleted when its target path ends
            // with targetExeName, ignoring case; a target C:\Tools\App.exe matches "app.exe". An
            // empty targetExeName matches every shortcut, while an unresolved shortcut's empty
            // target matches only an empty name.
            string startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            DirectoryInfo directory = new DirectoryInfo(startupFolderPath);
            FileInfo[] shortcuts = directory.GetFiles("*.lnk");

            foreach (FileInfo shortcut in shortcuts)
            {
                string shortcutTargetFile = GetShortcutTargetFile(shortcut.FullName);

                Console.WriteLine("{0} -> {1}", shortcut.Name, shortcutTargetFile);

                // Does this shortcut operate on our executable?
                if (shortcutTargetFile.EndsWith(targetExeName, StringComparison.InvariantCultureIgnoreCase))
                {
                    System.IO.File.Delete(shortcut.FullName);
                }
            }
        }
        #endregion

        #region public_void_Call_Scan_Wait_Thread
        public void Call_Scan_Wait_Thread()
        {
            // The wait dialog gets its own background thread, so ShowDialog's modal loop blocks
            // that thread instead of the caller, and IsBackground lets the process exit while the
            // dialog is still open.
            Scan_Wait_Thread = new Thread(new ThreadStart(this.Show_Scan_Wait_Thread));
            Scan_Wait_Thread.IsBackground = true;
            Scan_Wait_Thread.Start();
        }
        #endregion

        #region public_void_Show_Scan_Wait_Thread
        public void Show_Scan_Wait_Thread()
        {
            // This thread stays inside ShowDialog until the dialog closes; the instance is kept in
            // _pleaseScanWaitDlg.
            _pleaseScanWaitDlg = new PleaseWaitDlg();
            _pleaseScanWaitDlg.ShowDialog();
        }
        #endregion

        #region private void tmrEditNotify_Tick
        private void tmrEditNotify_Tick(object sender, EventArgs e)
        {
            // The timer polls m_bDirty and appends m_Sb's current text as one list entry each time
            // the flag has been set; BeginUpdate and EndUpdate suppress redrawing during the add.
            if (m_bDirty == true) // Prevents a new item to be added more than once.
            {
                lstNotification.BeginUpdate();
                lstNotification.Items.Add(m_Sb.ToString());
                lstNotification.EndUpdate();
                m_bDirty = false;
            }
        }
        #endregion

        #region private void tmrCheckIfNeedToCloseDialog_Tick
        private void tmrCheckIfNeedToCloseDialog_Tick(object sender, EventArgs e)
        {
            // Closing is driven by polling: other code only has to set ShouldCloseNow, and the
            // form closes on a later tick inside this handler.
            if (ShouldCloseNow)
            {
                this.Close();
            }
        }
        #endregion 

       #region private void read_safs
        private void read_safs()
        {
            string xCustomer_ID;

            // Reads safs_config.xml next to the executable; FileShare.ReadWrite lets the read
            // succeed while another process holds the file open for writing.
            String safs_directory_path = Application.StartupPath;
            String safs_fileName = safs_directory_path + "\\safs_config.xml";

            FileStream fs = new FileStream(safs_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            
            // create new XmlDocument
            XmlDocument xmlDoc = new XmlDocument();

            // Load XML file data in FileStream
            xmlDoc.Load(fs);
            fs.Close();
            fs.Dispose();

            // Only the first child of the first config element is read. With no config element, or
            // a record lacking customer_id or email, a null node is dereferenced and the
            // NullReferenceException leaves this method uncaught.
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("config");

            xCustomer_ID = nodes[0].FirstChild.SelectSingleNode("customer_id").InnerText;
            send_alerts_email = nodes[0].FirstChild.SelectSingleNode("email").InnerText;

            // customer_id is persisted in the application settings, where Read_Scanner_SQL reads
            // it; email is kept only in the send_alerts_email field.
            Properties.Settings.Default.customer_id = xCustomer_ID;
            Properties.Settings.Default.Save();
            
        }// Closes read_safs
        #endregion

        /// <summary>
        /// Copies in chunks until Read returns 0 at end of stream, writing only the count actually
        /// read each time; a 100000-byte body arrives as 64096 and then 35904 bytes. Neither stream
        /// is closed here, so the caller owns both.
        /// </summary>
        private void CopyData(Stream FromStream, Stream ToStream)
        {
            int num;
            byte[] buffer = new byte[64096];
            for (num = FromStream.Read(buffer, 0, buffer.Length); num > 0; num = FromStream.Read(buffer, 0, buffer.Length))
            {
                ToStream.Write(buffer, 0, num);
            }
        }
        
        #region private void Read_Scanner_SQL
        /// <summary>
        /// Works in two phases: download and parse my_scanners.xml, then bind it to dataGridView1.
        /// The button stays disabled and the grid's scroll bars hidden while it runs.
        /// </summary>
        private void Read_Scanner_SQL()
        {
            string Scanner_Info_File_Local;
            string welletix_customer_id;
            
            string userid = "<user>";
            string password = "<password>";
           
            Scanner_Info_File_Local = Application.StartupPath;
            // The id comes from settings, so read_safs or another writer of that setting must have
            // run first; a null id is treated as an empty string.
            welletix_customer_id = Properties.Settings.Default.customer_id;

            try
            {
                btn_Get_SCN_SQL.Invoke((MethodInvoker)delegate { this.btn_Get_SCN_SQL.Enabled = false; });
                dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.ScrollBars = ScrollBars.None; });
              
                FileStream fs = null;
                // Apostrophes are doubled so the id stays inside the quoted literal in the query,
                // then the result is percent-escaped for the URL; O'Neil becomes O''Neil before
                // escaping.
                string safe_customer_id = Uri.EscapeDataString((welletix_customer_id ?? string.Empty).Replace("'", "''"));
                WebRequest request = WebRequest.Create("http://www.welletix.example/members/http_xml_sMain.php?sql=SELECT+*+FROM+sMaintenance+WHERE+customer_id='" + safe_customer_id + "'+&out=y");

                request.Method = "GET";
                // Timeout in milliseconds; a timeout or connection failure surfaces as
                // WebException and is handled below, where the button is re-enabled.
                request.Timeout = 8000;
                request.Credentials = new NetworkCredential(userid, password);

                WebResponse response = request.GetResponse();

                // FileMode.Create truncates any earlier my_scanners.xml, so the file holds only
                // this response's bytes.
                fs = new FileStream(Scanner_Info_File_Local + "\\my_scanners.xml", FileMode.Create);

                CopyData(response.GetResponseStream(), fs);
                if (response != null) { response.GetResponseStream().Close(); };
                if (fs != null) { fs.Close(); };
                response.Close();

                fs.Close();
                

                string Scanner_Info_File = Scanner_Info_File_Local + "\\my_scanners.xml";

                FileStream fs1 = new FileStream(Scanner_Info_File, FileMode.Open, FileAccess.Read);

                // create new XmlDocument
                XmlDocument xmlDoc = new XmlDocument();

                // Load XML file data in FileStream
                xmlDoc.Load(fs1);
                fs1.Close(); // close file
                fs1.Dispose();

                XmlNodeList nodes = xmlDoc.GetElementsByTagName("config");
                
                // Each lookup reads from the first child of the first config element and
                // dereferences InnerText. A response with no config element, or whose first record
                // lacks any of these elements, therefore throws NullReferenceException and lands
                // in the second handler below.
                string scanner_id = nodes[0].FirstChild.SelectSingleNode("scanner_id").InnerText;
                string scanner_loc = nodes[0].FirstChild.SelectSingleNode("scanner_loc").InnerText;
                string model_name = nodes[0].FirstChild.SelectSingleNode("model_name").InnerText;
                string driver_ver = nodes[0].FirstChild.SelectSingleNode("driver_ver").InnerText;
                string firmware_ver = nodes[0].FirstChild.SelectSingleNode("firmware_ver").InnerText;
                string last_sync_date = nodes[0].FirstChild.SelectSingleNode("last_sync_date").InnerText;
                string total_scan_count = nodes[0].FirstChild.SelectSingleNode("total_scan_count").InnerText;
                string led_count = nodes[0].FirstChild.SelectSingleNode("led_count").InnerText;
                string P01_count = nodes[0].FirstChild.SelectSingleNode("P01_count").InnerText;
                string P02_count = nodes[0].FirstChild.SelectSingleNode("P02_count").InnerText;
                string P03_count = nodes[0].FirstChild.SelectSingleNode("P03_count").InnerText;
                string R01_count = nodes[0].FirstChild.SelectSingleNode("R01_count").InnerText;
                string R02_count = nodes[0].FirstChild.SelectSingleNode("R02_count").InnerText;
                string R03_count = nodes[0].FirstChild.SelectSingleNode("R03_count").InnerText;
                string hardware_error = nodes[0].FirstChild.SelectSingleNode("hardware_error").InnerText;
                string hardware_error_desc = nodes[0].FirstChild.SelectSingleNode("hardware_error_desc").InnerText;
                string last_driver_code = nodes[0].FirstChild.SelectSingleNode("last_driver_code").InnerText;
                string last_driver_error_desc = nodes[0].FirstChild.SelectSingleNode("last_driver_error_desc").InnerText;
                string last_driver_code_date = nodes[0].FirstChild.SelectSingleNode("last_driver_code_date").InnerText;
                string last_scanner_check_date = nodes[0].FirstChild.SelectSingleNode("last_scanner_check_date").InnerText;
                string scanner_connected = nodes[0].FirstChild.SelectSingleNode("scanner_connected").InnerText;
                string double_feed_count = nodes[0].FirstChild.SelectSingleNode("double_feed_count").InnerText;

                // The parsed document is written back over the same file, so the grid reads
                // XmlDocument's serialization of the response rather than the raw downloaded
                // bytes.
                FileStream fs2 = new FileStream(Scanner_Info_File, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                 
                xmlDoc.Save(fs2);

                fs2.Close();
                fs2.Dispose();
            }
            catch (FileNotFoundException)
            {
                // A missing file shows a warning, leaves an empty my_scanners.xml in place, logs
                // the event and re-enables the button before returning.
                MessageBox.Show("Can't find my_scanners.xml.\r\n\r\nPlease select restart Scan2Maintenance Server.", "File not found", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                FileStream fs_error = null;
                fs_error = new FileStream(Scanner_Info_File_Local + "\\my_scanners.xml", FileMode.Create);
                fs_error.Close();
               
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to Read my_scanner.xml\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: Can't find my_scanners.xml, file not found.");
                btn_Get_SCN_SQL.Invoke((MethodInvoker)delegate { this.btn_Get_SCN_SQL.Enabled = true; });
                return;
            }
            catch (System.NullReferenceException nre)
            {
                // This case is only logged, and the button is left disabled, unlike the other two
                // handlers.
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to Read my_scanner.xml\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: No message displayed to user. NullReferenceException because use has no scanners." + nre.ToString());
                btn_Get_SCN_SQL.Invoke((MethodInvoker)delegate { this.btn_Get_SCN_SQL.Enabled = false; });
                return;
            }
            catch (System.Net.WebException wex)
            {
                // Exception types other than these three are not caught in the first phase, and
                // they leave the method with the button still disabled.
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to Read my_scanner.xml\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: No message displayed to user. WebException WelleTix Server is not responding and has timed out." + wex.ToString());
                btn_Get_SCN_SQL.Invoke((MethodInvoker)delegate { this.btn_Get_SCN_SQL.Enabled = true; });
                return;
            }
       
            string Scanner_Info_File3 = Scanner_Info_File_Local + "\\my_scanners.xml";
            
            // Opened before the second try, so a failure to open the file is not handled by the
            // catches below.
            FileStream fs3_no_header = new FileStream(Scanner_Info_File3, FileMode.Open, FileAccess.Read);

            try
            {

                using (DataSet ds = new DataSet())
                {
                    // ReadXml infers tables from the file's elements; the grid then binds to the
                    // inferred table named info.
                    ds.ReadXml(fs3_no_header);

                    // Create new BindingSource to bind to a DataGridView.
                    BindingSource bindingSource1 = new BindingSource();
                    bindingSource1.DataSource = ds;
                    // Point to the DataGridView
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.DataSource = bindingSource1; });
                    // DataMember must name a table the DataSet inferred. Removing customer_id
                    // hides that column, and each following line relabels one column looked up by
                    // its element name.
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.DataMember = "info"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns.Remove("customer_id"); });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["scanner_id"].HeaderText = "Serial Number"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["scanner_loc"].HeaderText = "Location"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["model_name"].HeaderText = "Model"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["driver_ver"].HeaderText = "Driver Ver"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["firmware_ver"].HeaderText = "Firmware Ver"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["last_sync_date"].HeaderText = "Last Sync Date"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["total_scan_count"].HeaderText = "Total Scan Count"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["led_count"].HeaderText = "LED Backlight(ms)"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["P01_count"].HeaderText = "Jams Pickup Section-P001"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["P02_count"].HeaderText = "Jams Reg Section-P002/006/007"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["P03_count"].HeaderText = "Jams Eject Section-P004"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["R01_count"].HeaderText = "Parts Replaced by User-Unit1"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["R02_count"].HeaderText = "Parts Replaced Pickup Solenoid-Unit2"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["R03_count"].HeaderText = "Parts Replaced Rollers-Unit3"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["hardware_error"].HeaderText = "Hardware Error P00n"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["hardware_error_desc"].HeaderText = "Hardware Error Desc"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["last_driver_code"].HeaderText = "Last Driver Code"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["last_driver_error_desc"].HeaderText = "Last Driver Code Desc"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["last_driver_code_date"].HeaderText = "Date/Time of Last Driver Code"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["last_scanner_check_date"].HeaderText = "Date/Time of Last Status Check"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["scanner_connected"].HeaderText = "Scanner Connect-Boolean"; });
                    dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Columns["double_feed_count"].HeaderText = "Number of Double Feeds"; }); 
                }
                fs3_no_header.Close(); // close file
                fs3_no_header.Dispose();
            }
            catch (System.NullReferenceException nre)
            {
                // Only this handler shows the exception text to the user; the others below just
                // log it.
                MessageBox.Show(nre.ToString());
               
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to call bindingSource1.DataSource = ds.\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: " + nre.ToString());
                return;
            }
            catch (System.ArgumentOutOfRangeException aore)
            {
              
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to call bindingSource1.DataSource = ds.\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: " + aore.ToString());
                return;
            }
            catch (System.InvalidOperationException ioe)
            {
               
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to call bindingSource1.DataSource = ds.\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: " + ioe.ToString());
                return;
            }
            catch (System.Exception ex)
            {
              
                var objErrorLog = new OptionsForm.CreateLogFiles();
                objErrorLog.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to call bindingSource1.DataSource = ds.\r\n==>Event: Trying to run Read_Scanner_SQL()\r\n==>Application Error Message: " + ex.ToString());
                return;
            }
            finally
            {
                // Runs after success and after each catch's return: it closes the file, repaints
                // the grid, re-enables the button and restores both scroll bars.
                fs3_no_header.Close();
                fs3_no_header.Dispose();
                dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.Invalidate(); });
                btn_Get_SCN_SQL.Invoke((MethodInvoker)delegate { this.btn_Get_SCN_SQL.Enabled = true; });
                dataGridView1.Invoke((MethodInvoker)delegate { this.dataGridView1.ScrollBars = ScrollBars.Both; });
            }
        }
        #endregion

        #region public class CreateLogFiles
        /// <summary>
        /// Appends entries to ErrorLog.txt inside sPathName, creating the folder first if it is
        /// absent. The path is joined by plain concatenation, so sPathName must end with a
        /// separator, as the Logs\\ arguments above do; each entry is the local time, the message
        /// and a blank line.
        /// </summary>
        public class CreateLogFiles
        {
            public void ErrorLog(string sPathName, string sErrMsg)
            {
                Directory.CreateDirectory(sPathName);
                System.IO.File.AppendAllText(sPathName + "ErrorLog.txt", System.DateTime.Now.ToString() + "\r\n" + sErrMsg + "\r\n\r\n");
            }
        }
        #endregion
    }// Closes Public Partial Class OptionsForm : System.Windows.Forms.Form
}// Closes namespace DocListUploader
