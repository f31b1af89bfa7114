/*
 * Handles the options form's settings controls: each checkbox or text-box handler copies its value
 * into the application's user settings and saves at once. The auto-start and remember-password
 * boxes keep each other consistent by toggling one another. Two near-identical routines, one
 * called directly and one wired as a value-changed handler, turn the driver and firmware date,
 * time, interval and MSI-switch controls into text. They rewrite the matching nodes of ctrl.xml
 * beside the executable, then copy that file into the scan folder's ctrl subfolder. A last routine
 * reads an email from safs_config.xml and sends a stored setting to a web endpoint in one HTTP
 * GET, logging any failure.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DocListUploader
{
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// Filters keystrokes for the report email box. Letters, digits, backspace (character 8)
        /// and the characters _ + - @ . get through. Any other key is marked handled, so it never
        /// reaches the text.
        /// </summary>
        private void send_report_email_txt_KeyPress(Object sender, KeyPressEventArgs e)
        {
            if (!Char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '_' && e.KeyChar != '+' && e.KeyChar != '-' && e.KeyChar != '@' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '.')
            {
                int index = (sender as TextBox).Text.IndexOf('.');
            }

        }

        /// <summary>
        /// Copies the checkbox into rem_auto_min and saves straight away, so the choice survives a
        /// restart without a separate apply step.
        /// </summary>
        private void chkRemAutoMin_CheckedChanged(Object sender, EventArgs e)
        {
            if (chkRemAutoMin.Checked == true)
            {
                Properties.Settings.Default.rem_auto_min = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.rem_auto_min = false;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// The code keeps the rule that auto-start implies a remembered password. Checking this box
        /// also checks chkRemPass and adds a startup-folder shortcut. Unchecking it removes the
        /// shortcuts that match the executable's file name. WinForms raises CheckedChanged only
        /// when the value really changes, so the two boxes toggling each other does not loop.
        /// </summary>
        private void chkRemAutoStart_CheckedChanged(Object sender, EventArgs e)
        {
            if (chkRemAutoStart.Checked == true)
            {
                Properties.Settings.Default.rem_auto_start = true;
                Properties.Settings.Default.Save();
                // When chkRemPass was clear, this raises chkRemPass_CheckedChanged, which stores
                // rem_pass = true and saves.
                chkRemPass.Checked = true;

                CreateStartupFolderShortcut();
            }
            else
            {
                Properties.Settings.Default.rem_auto_start = false;
                Properties.Settings.Default.Save();

                DeleteStartupFolderShortcuts(Path.GetFileName(Application.ExecutablePath));
            }
        }

        /// <summary>
        /// Other half of the pairing: clearing the remembered password first clears auto-start.
        /// That box's handler saves rem_auto_start = false and deletes the startup shortcut before
        /// rem_pass itself is cleared and saved.
        /// </summary>
        private void chkRemPass_CheckedChanged(Object sender, EventArgs e)
        {
            if (chkRemPass.Checked == true)
            {
                Properties.Settings.Default.rem_pass = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                chkRemAutoStart.Checked = false;
                Properties.Settings.Default.rem_pass = false;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Checking the box copies the current text of send_report_email_txt into alert_email_addr,
        /// so the stored address is whatever the box held at that moment. Unchecking leaves
        /// alert_email_addr as it was and only clears rem_alert_email. Email_Alert is the in-memory
        /// flag kept in step with the saved setting.
        /// </summary>
        private void chk_Scan_Error_Email_CheckedChanged(Object sender, EventArgs e)
        {

            if (chk_Scan_Error_Email.Checked == true)
            {
                chk_Scan_Error_Email.Text = LocRM.GetString("strMessage_Alert_Email_True");
                send_report_email_txt.Enabled = false; //user tak boleh tukar email kalau checkbox 'email alert' checked.
                Email_Alert = true;

                Properties.Settings.Default.alert_email_addr = send_report_email_txt.Text;
                Properties.Settings.Default.rem_alert_email = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                chk_Scan_Error_Email.Text = LocRM.GetString("strMessage_Alert_Email_False");
                send_report_email_txt.Enabled = true; //user boleh tukar email kalau checkbox 'email alert' tak checked.
                Email_Alert = false;
                Properties.Settings.Default.rem_alert_email = false;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Both branches dispose the current AlertNotifyIcon and replace it with a new one added to
        /// the form's components container, which disposes it with the form. Only its Visible state
        /// differs between the branches. AlertNotifyIcon must be non-null on entry, since Dispose
        /// is called on it before the replacement.
        /// </summary>
        private void chk_Scan_Error_Taskbar_CheckedChanged(Object sender, EventArgs e)
        {
            if (chk_Scan_Error_Taskbar.Checked == true)
            {
                chk_Scan_Error_Taskbar.Text = "Uncheck to stop Alerts to System Tray";
                SysTray_Alert = true;
                AlertNotifyIcon.Dispose();
                AlertNotifyIcon = new NotifyIcon(components);
                AlertNotifyIcon.Visible = true;

                Properties.Settings.Default.rem_alert_systray = true;
                Properties.Settings.Default.Save();
            }

            else
            {
                chk_Scan_Error_Taskbar.Text = "Alert me from System Tray";
                chk_Scan_Error_Taskbar.Checked = false;
                SysTray_Alert = false;
                AlertNotifyIcon.Dispose();
                AlertNotifyIcon = new NotifyIcon(components);
                AlertNotifyIcon.Visible = false;

                Properties.Settings.Default.rem_alert_systray = false;
                Properties.Settings.Default.Save();
            }
        }


        /// <summary>
        /// Sets the driver and firmware date pickers to day, full month name and year, and their
        /// time pickers to time display. It then restores the interval picker from the saved hour
        /// and minute strings. These are joined as text, so "02" and "30" give "02:30", which
        /// DateTime.Parse reads as today at 02:30. Only the time part is read back later. Empty or
        /// non-numeric settings make Parse throw, and nothing here catches it.
        /// </summary>
        public void Drv_Frmw_Cust_Date_Time_Pickers()
        {
            datePicker_Drv.Format = DateTimePickerFormat.Custom;
            timePicker_Drv.Format = DateTimePickerFormat.Time;

            datePicker_Frm.Format = DateTimePickerFormat.Custom;
            timePicker_Frm.Format = DateTimePickerFormat.Time;

            datePicker_Drv.CustomFormat = "dd MMMM yyyy";
            timePicker_Drv.CustomFormat = "HH:mm";

            datePicker_Frm.CustomFormat = "dd MMMM yyyy";
            timePicker_Frm.CustomFormat = "HH:mm";

            string scan_update_hours = Properties.Settings.Default.Scan_Update_Hours;
            string scan_update_minutes = Properties.Settings.Default.Scan_Update_Mins;

            timePicker_Interval.Value = DateTime.Parse(scan_update_hours + ":" + scan_update_minutes);
        }


        /// <summary>
        /// Collects every schedule control as text, writes it into ctrl.xml in the startup folder,
        /// copies that file into the scan folder and saves the interval to settings.
        /// Drv_Frm_Int_ValueChanged does the same work and differs only in its log text and path
        /// captions. A change to the node list or the copy step has to be made in both.
        /// </summary>
        private void Drv_Frm_Int_Invoke_Method()
        {
            // Dates become eight digits, day then month then year, with no separators. Times
            // become four digits on a 24-hour clock, so 14:07 gives "1407". Whatever reads
            // ctrl.xml receives these exact layouts.
            string dt = datePicker_Drv.Value.ToString("ddMMyyyy");
            string tt = timePicker_Drv.Value.ToString("HHmm");

            string fdt = datePicker_Frm.Value.ToString("ddMMyyyy");
            string ftt = timePicker_Frm.Value.ToString("HHmm");

            string ith = timePicker_Interval.Value.ToString("HH");
            string itm = timePicker_Interval.Value.ToString("mm");

            // The interval is stored as a total count of minutes: hours times 60 plus minutes. A
            // picker at 01:45 gives 60 + 45 = 105, written as "105". The Int16 operands are
            // promoted to int for the product, and the largest value, 23:59, gives 1439.
            Int16 ith_int = Convert.ToInt16(ith);
            Int16 itm_int = Convert.ToInt16(itm);
            Int16 mins = 60;
            Int32 mins_ith = ith_int * mins;
            string mins_ith_str = Convert.ToString(mins_ith + itm_int);

            //Mengesan MSI install switches untuk Drv dan Frm. MSI switches boleh dicedok ke dalam TextBox() controls.
            string drv_msi_prefix = txt_drv_msi_prefix.Text;
            // Empty boxes are allowed and write empty text into the matching ctrl.xml nodes below.
            string drv_msi_suffix = txt_drv_msi_suffix.Text;
            string frm_msi_prefix = txt_frm_msi_prefix.Text;
            string frm_msi_suffix = txt_frm_msi_suffix.Text;

            //Convert Drv & Frm checkbox checked/unchecked status to true/false and record changes into ctrl.xml.
            string drv_inst_auto;
            string frm_inst_auto;
            // While auto-install is on, the matching date, time and MSI switch controls are
            // disabled so the values written below cannot be edited. Clearing the box re-enables
            // them. The caption switches to the resource string for that state.
            if (checkBox_install_drv.Checked == true)
            {
                checkBox_install_drv.Text = LocRM.GetString("strMessage_Inst_Drv_True");
                datePicker_Drv.Enabled = false;
                timePicker_Drv.Enabled = false;
                txt_drv_msi_suffix.Enabled = false;
                txt_drv_msi_prefix.Enabled = false;

                drv_inst_auto = "true";
            }
            else
            {
                checkBox_install_drv.Text = LocRM.GetString("strMessage_Inst_Drv_False");
                datePicker_Drv.Enabled = true;
                timePicker_Drv.Enabled = true;
                txt_drv_msi_suffix.Enabled = true;
                txt_drv_msi_prefix.Enabled = true;

                drv_inst_auto = "false";
            }

            if (checkBox_install_frm.Checked == true)
            {
                checkBox_install_frm.Text = LocRM.GetString("strMessage_Inst_Frm_True");
                datePicker_Frm.Enabled = false;
                timePicker_Frm.Enabled = false;
                txt_frm_msi_suffix.Enabled = false;
                txt_frm_msi_prefix.Enabled = false;

                frm_inst_auto = "true";
            }
            else
            {
                checkBox_install_frm.Text = LocRM.GetString("strMessage_Inst_Frm_False");
                datePicker_Frm.Enabled = true;
                timePicker_Frm.Enabled = true;
                txt_frm_msi_suffix.Enabled = true;
                txt_frm_msi_prefix.Enabled = true;

                frm_inst_auto = "false";
            }


            // The read stream is closed before the file is reopened with FileMode.Create, which
            // truncates it, so the whole document must already be in memory.
            try
            {
                //Apply download/install changes to the StartupPath xml.
                String ThisApplicationStartupPath02 = Application.StartupPath;
                String DrvApplyPath = ThisApplicationStartupPath02 + "\\ctrl.xml";

                FileStream Drv_Int_fs02 = new FileStream(DrvApplyPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument Drv_Int_doc02 = new XmlDocument();

                Drv_Int_doc02.Load(Drv_Int_fs02);
                Drv_Int_fs02.Close();
                // GetElementsByTagName gathers every config element; only the first is used. Its
                // FirstChild must be the element holding all the named nodes. If any node is
                // missing, SelectSingleNode returns null and the assignment throws before the file
                // is reopened, leaving ctrl.xml unchanged.
                XmlNodeList Drv_Int_nodeList02 = Drv_Int_doc02.GetElementsByTagName("config");

                //Tulis value daripada checkbox dan datetimepicker ke dalam ctrl.xml.
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("monitor_interval").InnerText = mins_ith_str;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_date").InnerText = dt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_time").InnerText = tt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_auto").InnerText = drv_inst_auto; //Drv Checkbox text value variable.

                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_date").InnerText = fdt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_time").InnerText = ftt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_auto").InnerText = frm_inst_auto; //Frm Checkbox text value variable.

                //Frm Auto-Install optional MSI Prefix and Suffix Switch values
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_msi_prefix").InnerText = frm_msi_prefix;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_msi_suffix").InnerText = frm_msi_suffix;

                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_msi_prefix").InnerText = drv_msi_prefix;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_msi_suffix").InnerText = drv_msi_suffix;

                // FileMode.Create truncates the existing ctrl.xml, and Save then writes the whole
                // updated document into it.
                FileStream Drv_Int_fs01 = new FileStream(DrvApplyPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                Drv_Int_doc02.Save(Drv_Int_fs01);

                Drv_Int_fs02.Dispose();
                Drv_Int_fs01.Close();
                Drv_Int_fs01.Dispose();

            }
            catch (Exception Drv_Frm_Int_Invoke_Method_Error)
            {
                // The full exception text is appended to a log under the Logs folder, and only the
                // short message is shown. Execution then carries on to the copy step.
                CreateLogFiles classCreateLogFiles_Error_Logging01 = new CreateLogFiles();
                classCreateLogFiles_Error_Logging01.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to run Drv_Frm_Int_Invoke_Method()" + "\r\n" + "==>Event: Trying to run Drv_Frm_Int_Invoke_Method()" + "\r\n" + "==>Application Error Message: " + Drv_Frm_Int_Invoke_Method_Error.ToString());
                MessageBox.Show(Drv_Frm_Int_Invoke_Method_Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }



            //Upgrade legacy ctrl.xml in the Application Data Path. Downgrade using the newer StartupPath ctrl.xml changes Options Form downloads/installs to take into effect immediately.
            string load_frm_scan_xml_path = Properties.Settings.Default.scan_xml_path;
            // The scan folder comes from the scan_xml_path setting. The driver, firmware and ctrl
            // subfolders are built from it, and ctrl\ctrl.xml receives the copy.
            string drv_save_patha = load_frm_scan_xml_path + "\\driver";
            string frm_save_patha = load_frm_scan_xml_path + "\\firmware";
            string ctrl_save_pathA = load_frm_scan_xml_path + "\\ctrl";
            string ctrl_save_path = ctrl_save_pathA + "\\ctrl.xml";

            string ThisApplicationStartupPath = Application.StartupPath;
            string ApplyPath = ThisApplicationStartupPath + "\\ctrl.xml";
            try
            {
                // Each folder is created only if it is absent; CreateDirectory also creates any
                // missing parent folders.
                if (!Directory.Exists(drv_save_patha))
                {
                    Directory.CreateDirectory(drv_save_patha);
                }

                if (!Directory.Exists(frm_save_patha))
                {
                    Directory.CreateDirectory(frm_save_patha);
                }

                if (!Directory.Exists(ctrl_save_pathA))
                {
                    Directory.CreateDirectory(ctrl_save_pathA);
                }

                //Upgrade legacy ctrl.xml in the Application Data Path. Downgrade using the newer StartupPath ctrl.xml changes Options Form downloads/installs to take into effect immediately.
                if (File.Exists(ctrl_save_path))
                {
                    // File.Copy without an overwrite flag throws when the target exists, so the
                    // old copy is deleted first. This step runs even if the XML update above
                    // failed; the copy then carries the file as it was on disk.
                    File.Delete(ctrl_save_path);
                    File.Copy(ApplyPath, ctrl_save_path);
                }
                else
                {
                    File.Copy(ApplyPath, ctrl_save_path);
                }
            }
            catch (Exception Drv_Frm_Int_Invoke_Value_Changed_Error)
            {
                // Logged with the same action name as the XML step, so both failures in this
                // routine read alike in the log.
                CreateLogFiles classCreateLogFiles_Error_Logging02 = new CreateLogFiles();
                classCreateLogFiles_Error_Logging02.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to run Drv_Frm_Int_Invoke_Method()" + "\r\n" + "==>Event: Trying to run Drv_Frm_Int_Invoke_Method()" + "\r\n" + "==>Application Error Message: " + Drv_Frm_Int_Invoke_Value_Changed_Error.ToString());
                MessageBox.Show(Drv_Frm_Int_Invoke_Value_Changed_Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Each label shows its download folder on a second line under a localized caption.
            label_Drv_Path.Text = LocRM.GetString("strMessage_Download_Drv") + "\r\n" + drv_save_patha;
            label_Frm_Path.Text = LocRM.GetString("strMessage_Download_Frm") + "\r\n" + frm_save_patha;

            // The interval is also kept as separate two-digit hour and minute strings, which
            // Drv_Frmw_Cust_Date_Time_Pickers joins again to restore the picker.
            Properties.Settings.Default.Scan_Update_Hours = ith;
            Properties.Settings.Default.Scan_Update_Mins = itm;
            Properties.Settings.Default.Save();
        }



        /// <summary>
        /// Value-changed handler that repeats Drv_Frm_Int_Invoke_Method step by step. Every edit
        /// rewrites ctrl.xml, refreshes its copy in the scan folder and saves the interval. Setting
        /// Text or Enabled on controls here changes no picker value or checkbox state, so it does
        /// not raise this handler again.
        /// </summary>
        public void Drv_Frm_Int_ValueChanged(object sender, EventArgs e)
        {
            string dt = datePicker_Drv.Value.ToString("ddMMyyyy");
            string tt = timePicker_Drv.Value.ToString("HHmm");

            string fdt = datePicker_Frm.Value.ToString("ddMMyyyy");
            string ftt = timePicker_Frm.Value.ToString("HHmm");

            string ith = timePicker_Interval.Value.ToString("HH");
            string itm = timePicker_Interval.Value.ToString("mm");

            // Same minute count as the direct routine: 02:30 gives 2 × 60 + 30 = 150, written as
            // "150".
            Int16 ith_int = Convert.ToInt16(ith);
            Int16 itm_int = Convert.ToInt16(itm);
            Int16 mins = 60;
            Int32 mins_ith = ith_int * mins;
            string mins_ith_str = Convert.ToString(mins_ith + itm_int);

            //Mengesan MSI install switches untuk Drv dan Frm. MSI switches boleh dicedok ke dalam TextBox() controls.
            string drv_msi_prefix = txt_drv_msi_prefix.Text;
            string drv_msi_suffix = txt_drv_msi_suffix.Text;
            string frm_msi_prefix = txt_frm_msi_prefix.Text;
            string frm_msi_suffix = txt_frm_msi_suffix.Text;

            //Convert Drv & Frm checkbox checked/unchecked status to true/false and record changes into ctrl.xml.
            string drv_inst_auto;
            string frm_inst_auto;
            if (checkBox_install_drv.Checked == true)
            {
                checkBox_install_drv.Text = LocRM.GetString("strMessage_Inst_Drv_True");
                datePicker_Drv.Enabled = false;
                timePicker_Drv.Enabled = false;
                txt_drv_msi_suffix.Enabled = false;
                txt_drv_msi_prefix.Enabled = false;

                drv_inst_auto = "true";
            }
            else
            {
                checkBox_install_drv.Text = LocRM.GetString("strMessage_Inst_Drv_False");
                datePicker_Drv.Enabled = true;
                timePicker_Drv.Enabled = true;
                txt_drv_msi_suffix.Enabled = true;
                txt_drv_msi_prefix.Enabled = true;

                drv_inst_auto = "false";
            }

            if (checkBox_install_frm.Checked == true)
            {
                checkBox_install_frm.Text = LocRM.GetString("strMessage_Inst_Frm_True");
                datePicker_Frm.Enabled = false;
                timePicker_Frm.Enabled = false;
                txt_frm_msi_suffix.Enabled = false;
                txt_frm_msi_prefix.Enabled = false;

                frm_inst_auto = "true";
            }
            else
            {
                checkBox_install_frm.Text = LocRM.GetString("strMessage_Inst_Frm_False");
                datePicker_Frm.Enabled = true;
                timePicker_Frm.Enabled = true;
                txt_frm_msi_suffix.Enabled = true;
                txt_frm_msi_prefix.Enabled = true;

                frm_inst_auto = "false";
            }

            // Same sequence as the direct routine: load the startup ctrl.xml, edit it, truncate it
            // and save. A missing node throws before the file is reopened.
            try
            {
                //Apply download/install changes to the StartupPath xml.
                String ThisApplicationStartupPath02 = Application.StartupPath;
                String DrvApplyPath = ThisApplicationStartupPath02 + "\\ctrl.xml";

                FileStream Drv_Int_fs02 = new FileStream(DrvApplyPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument Drv_Int_doc02 = new XmlDocument();

                Drv_Int_doc02.Load(Drv_Int_fs02);
                Drv_Int_fs02.Close();
                XmlNodeList Drv_Int_nodeList02 = Drv_Int_doc02.GetElementsByTagName("config");

                //Tulis value daripada checkbox dan datetimepicker ke dalam ctrl.xml.
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("monitor_interval").InnerText = mins_ith_str;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_date").InnerText = dt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_time").InnerText = tt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_auto").InnerText = drv_inst_auto; //Drv Checkbox text value variable.
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_date").InnerText = fdt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_time").InnerText = ftt;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_auto").InnerText = frm_inst_auto; //Frm Checkbox text value variable.

                //Frm Auto-Install optional MSI Prefix and Suffix Switch values
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_msi_prefix").InnerText = frm_msi_prefix;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("frm_install_msi_suffix").InnerText = frm_msi_suffix;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_msi_prefix").InnerText = drv_msi_prefix;
                Drv_Int_nodeList02[0].FirstChild.SelectSingleNode("drv_install_msi_suffix").InnerText = drv_msi_suffix;

                FileStream Drv_Int_fs01 = new FileStream(DrvApplyPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                Drv_Int_doc02.Save(Drv_Int_fs01);

                Drv_Int_fs02.Dispose();
                Drv_Int_fs01.Close();
                Drv_Int_fs01.Dispose();

            }
            catch (Exception Drv_Frm_Int_Invoke_Value_Changed_Error)
            {
                // The action name differs from the direct routine's, so the log shows which entry
                // point failed.
                CreateLogFiles classCreateLogFiles_Error_Logging = new CreateLogFiles();
                classCreateLogFiles_Error_Logging.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to run Drv_Frm_Int_Invoke_Value_Changed()" + "\r\n" + "==>Event: Trying to run Drv_Frm_Int_Invoke_Value_Changed()" + "\r\n" + "==>Application Error Message: " + Drv_Frm_Int_Invoke_Value_Changed_Error.ToString());
                MessageBox.Show(Drv_Frm_Int_Invoke_Value_Changed_Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }


            //Upgrade legacy ctrl.xml in the Application Data Path. Downgrade using the newer StartupPath ctrl.xml changes Options Form downloads/installs to take into effect immediately.
            string load_frm_scan_xml_path = Properties.Settings.Default.scan_xml_path;
            string drv_save_path = load_frm_scan_xml_path + "\\driver";
            string frm_save_path = load_frm_scan_xml_path + "\\firmware";
            string ctrl_save_patha = load_frm_scan_xml_path + "\\ctrl";
            string ctrl_save_path = ctrl_save_patha + "\\ctrl.xml";

            string ThisApplicationStartupPath = Application.StartupPath;
            string ApplyPath = ThisApplicationStartupPath + "\\ctrl.xml";

            // Folder creation and the delete-then-copy step match the direct routine, and also run
            // after a failed XML update.
            try
            {
                if (!Directory.Exists(drv_save_path))
                {
                    Directory.CreateDirectory(drv_save_path);
                }

                if (!Directory.Exists(frm_save_path))
                {
                    Directory.CreateDirectory(frm_save_path);
                }

                if (!Directory.Exists(ctrl_save_patha))
                {
                    Directory.CreateDirectory(ctrl_save_patha);
                }

                //Upgrade legacy ctrl.xml in the Application Data Path. Downgrade using the newer StartupPath ctrl.xml changes Options Form downloads/installs to take into effect immediately.
                if (File.Exists(ctrl_save_path))
                {
                    File.Delete(ctrl_save_path);
                    File.Copy(ApplyPath, ctrl_save_path);
                }
                else
                {
                    File.Copy(ApplyPath, ctrl_save_path);
                }
            }
            catch (Exception Drv_Frm_Int_Invoke_Value_Changed_Error)
            {
                CreateLogFiles classCreateLogFiles_Error_Logging = new CreateLogFiles();
                classCreateLogFiles_Error_Logging.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to run Drv_Frm_Int_Invoke_Value_Changed()" + "\r\n" + "==>Event: Trying to run Drv_Frm_Int_Invoke_Value_Changed()" + "\r\n" + "==>Application Error Message: " + Drv_Frm_Int_Invoke_Value_Changed_Error.ToString());
                MessageBox.Show(Drv_Frm_Int_Invoke_Value_Changed_Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Unlike the direct routine, these captions are fixed English text rather than
            // resource strings.
            label_Drv_Path.Text = "Download Driver Updates to:" + "\r\n" + drv_save_path;
            label_Frm_Path.Text = "Download Firmware Updates to:" + "\r\n" + frm_save_path;

            Properties.Settings.Default.Scan_Update_Hours = ith;
            Properties.Settings.Default.Scan_Update_Mins = itm;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Opens an external reference page for msiexec command-line switches with whatever the
        /// shell associates with web addresses. The firmware label's handler opens the same page.
        /// </summary>
        private void label_drv_msi_switches_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.advancedinstaller.com/user-guide/msiexec.html");
        }

        private void label_MSI_Frm_Switches_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.advancedinstaller.com/user-guide/msiexec.html");
        }

        /// <summary>
        /// Each MSI switch box saves its text on every change, keystroke by keystroke. These
        /// settings are separate from the ctrl.xml nodes, which only the two schedule routines
        /// update.
        /// </summary>
        private void txt_frm_msi_suffix_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.frm_msi_suffix = txt_frm_msi_suffix.Text;
            Properties.Settings.Default.Save();
        }

        private void txt_frm_msi_prefix_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.frm_msi_prefix = txt_frm_msi_prefix.Text;
            Properties.Settings.Default.Save();
        }

        private void txt_drv_msi_suffix_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.drv_msi_suffix = txt_drv_msi_suffix.Text;
            Properties.Settings.Default.Save();
        }

        private void txt_drv_msi_prefix_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.drv_msi_prefix = txt_drv_msi_prefix.Text;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Reads the administrator email from the first config element of safs_config.xml in the
        /// startup folder. It then sends the SM_Int setting to a web endpoint, keyed by that email,
        /// in one GET request. A missing file or node throws before the try and is not caught here;
        /// request failures are only logged.
        /// </summary>
        public void SM_Update_Web()
        {
            //Read email sys admin dalam safs_config.xml
            String ThisApplicationStartupPath = Application.StartupPath;
            String safsfilepath = ThisApplicationStartupPath + "\\safs_config.xml";
            FileStream SM_Web_fs = new FileStream(safsfilepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            XmlDocument SM_Web_doc = new XmlDocument();
            SM_Web_doc.Load(SM_Web_fs);
            SM_Web_fs.Close();
            SM_Web_fs.Dispose();
            XmlNodeList SM_Web_nodeList = SM_Web_doc.GetElementsByTagName("config");

            string load_system_admin_email;
            load_system_admin_email = SM_Web_nodeList[0].FirstChild.SelectSingleNode("email").InnerText;

            //Authenticate web server access
            string u = "YOUR_USERNAME";
            string p = "YOUR_PASSWORD";

            string SM_API = Properties.Settings.Default.SM_Int;

            // Null values are treated as empty. Backslashes and single quotes are each doubled, so
            // a\b becomes a\\b, and the result is then percent-encoded for the query string.
            string safe_SM_API = Uri.EscapeDataString((SM_API ?? "").Replace("\\", "\\\\").Replace("'", "''"));
            string safe_email = Uri.EscapeDataString((load_system_admin_email ?? "").Replace("\\", "\\\\").Replace("'", "''"));

            try
            {
                WebRequest myRequest = WebRequest.Create("http://www.updates-portal.example/members/http_html_MySQL_Query.php?sql=UPDATE`CubeCart_customer`SET`SM_Web`= '" + safe_SM_API + "'WHERE email='" + safe_email + "' LIMIT 1 ;&out=y");
                myRequest.Method = "GET";
                // The request waits at most 4000 ms. The response is closed without being read, so
                // only success or failure matters.
                myRequest.Timeout = 4000;
                myRequest.Credentials = new NetworkCredential(u, p);
                WebResponse mJWebResponse = myRequest.GetResponse();
                mJWebResponse.Close();
            }
            catch (Exception SM_Web)
            {
                // Failures go to the log only, with no message box, unlike the form's other
                // handlers.
                CreateLogFiles classCreateLogFiles_Error_Logging = new CreateLogFiles();
                classCreateLogFiles_Error_Logging.ErrorLog(Application.StartupPath + "\\Logs\\", "==>Action: Trying to run SM_Update_Web()" + "\r\n" + "==>Event: Trying to run SM_Update_Web()" + "\r\n" + "==>Application Error Message: No user message." + SM_Web.ToString());
            }
        }
    }
}//End of namespace DocListUploader
