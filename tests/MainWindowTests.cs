/*
 * Opens the main options window directly, or through the hidden form, and checks what its
 * controls, timers and folder watcher do to files, settings, database rows, mails and tray
 * balloons. The constructor resets through Ui, writes a known account and deletes every
 * sMaintenance row whose scanner_id starts with T-, so the scanners these tests insert never carry
 * over. Most watcher tests click start, drop a status file, poll with Ui.WaitFor while it pumps
 * the form's messages, then click again to stop. The metered tests set the usage settings and put
 * the server's hours back in a finally block.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace DocListUploader.Tests
{
    // The main window behind the licence check, created directly: jobs 7 to 17 of shared/JOBS.md.
    public class MainWindowTests
    {
        /// <summary>
        /// The folder the watcher is expected to use by default; Reset deletes it before each test.
        /// </summary>
        static readonly string Folder = Path.Combine(Ui.Dir, "ScanJobs");

        public MainWindowTests()
        {
            Ui.Reset();
            Ui.Account("user@customer.example", "1001");
            Ui.Sql("DELETE FROM sMaintenance WHERE scanner_id LIKE 'T-%'");
        }

        static string Log()
        {
            string log = Path.Combine(Ui.Dir, "Logs", "ErrorLog.txt");
            // An empty string while nothing is logged, so Contains checks work before the Logs
            // folder exists.
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        static XElement Ctrl(string path)
        {
            return XDocument.Load(path).Root.Elements().First();
        }

        static string StatusFile(string id, string error)
        {
            string[] names = { "scanner_id", "scanner_loc", "model_name", "driver_ver", "firmware_ver", "last_sync_date", "total_scan_count", "led_count", "P01_count", "P02_count", "P03_count", "R01_count", "R02_count", "R03_count", "hardware_error", "hardware_error_desc", "last_driver_code", "last_driver_error_desc", "last_driver_code_date", "last_scanner_check_date", "scanner_connected", "double_feed_count" };
            // Builds one element per name, 22 in all, the column count the grid test expects:
            // scanner_id gets the id, hardware_error_desc the error, scanner_loc a fixed place,
            // and every other field 7. For example, StatusFile("T-900", "Paper jam") starts
            // <config><scanner><scanner_id>T-900</scanner_id><scanner_loc>Back
            // Office</scanner_loc><model_name>7</model_name>.
            return "<config><scanner>" + string.Concat(names.Select(n => "<" + n + ">" + (n == "scanner_id" ? id : n == "hardware_error_desc" ? error : n == "scanner_loc" ? "Back Office" : "7") + "</" + n + ">")) + "</scanner></config>";
        }

        static void Drop(string name, string content)
        {
            // Writes beside the program, then moves the file in, so it arrives in the watched
            // folder in one rename and is already complete.
            string temp = Path.Combine(Ui.Dir, name);
            File.WriteAllText(temp, content);
            File.Move(temp, Path.Combine(Folder, name));
        }

        static bool Listed(OptionsForm f, string text)
        {
            // Matches part of an entry, since entries carry the file name and spacing around the
            // status words.
            return Ui.Field<ListBox>(f, "lstNotification").Items.Cast<string>().Any(i => i.Contains(text));
        }

        [Fact]
        public void The_hidden_form_hides_the_login_and_opens_the_main_window_until_it_closes()
        {
            bool loginHidden = false;
            frmLogin login = null;
            Ui.Run(() => login = new frmLogin(), l =>
            {
                // The watcher hands each visible modal dialog to this handler on the dialog's
                // thread; returning false for other forms keeps the handler for the options
                // window.
                Ui.OnDialog = f =>
                {
                    if (!(f is OptionsForm)) return false;
                    // Records whether the login was hidden while the options window was up, then
                    // closes that window.
                    loginHidden = !l.Visible;
                    f.Close();
                    return true;
                };
                // ShowDialog blocks until the hidden form closes, which is expected to follow the
                // options window closing.
                new HiddenForm(l).ShowDialog();
            });

            Assert.True(loginHidden);
            Assert.True(login.IsDisposed);
        }

        [Fact]
        public void The_get_button_fills_the_grid_with_the_customers_scanners()
        {
            // Counts the customer's scanners on the server, to compare with the grid's row count.
            int scanners = XDocument.Parse(Ui.Sql("SELECT * FROM sMaintenance WHERE customer_id='1001'")).Root.Elements().Count();
            Ui.Run(() => new OptionsForm(), f =>
            {
                var grid = Ui.Field<DataGridView>(f, "dataGridView1");
                Ui.Click(f, "btn_Get_SCN_SQL");
                // The grid fills in the background; the wait ends when the last column exists and
                // the button is enabled again.
                Assert.True(Ui.WaitFor(() => grid.Columns.Contains("double_feed_count") && Ui.Field<Button>(f, "btn_Get_SCN_SQL").Enabled));
                Assert.Equal(scanners, grid.Rows.Count);
                Assert.Equal(22, grid.Columns.Count);
                Assert.Equal("Serial Number", grid.Columns["scanner_id"].HeaderText);
                Assert.Equal("Number of Double Feeds", grid.Columns["double_feed_count"].HeaderText);
            });
        }

        [Fact]
        public void A_customer_without_scanners_leaves_the_get_button_disabled_and_a_log_entry()
        {
            // Replaces the constructor's account with a customer id expected to have no scanners.
            Ui.Account("noscanners@customer.example", "1002");
            Ui.Run(() => new OptionsForm(), f =>
            {
                Ui.Click(f, "btn_Get_SCN_SQL");
                Assert.True(Ui.WaitFor(() => Log().Contains("has no scanners")));
                Assert.False(Ui.Field<Button>(f, "btn_Get_SCN_SQL").Enabled);
                Assert.Equal(0, Ui.Field<DataGridView>(f, "dataGridView1").Rows.Count);

                // A dropped status file refreshes the list again: the file of the last refresh is free.
                Ui.Call(f, "Read_Scanner_SQL");
                // Splitting on the phrase gives one piece more than there are matches, so 2 means
                // the direct call logged it a second time.
                Assert.Equal(2, Log().Split(new[] { "has no scanners" }, StringSplitOptions.None).Length - 1);
            });
        }

        [Fact]
        public void Start_and_stop_watch_the_scan_job_folder()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                var button = Ui.Field<Button>(f, "btn_eMain_Start_Sync");
                Ui.Click(f, "btn_eMain_Start_Sync");
                var watcher = Ui.Field<FileSystemWatcher>(f, "m_Watcher");
                Assert.Equal(Color.Red, button.BackColor);
                Assert.Equal(Ui.Text("strMessage_Watching_btn_True"), button.Text);
                Assert.Equal(Ui.Text("strMessage_Watch_Status_True"), Ui.Field<Label>(f, "UploaderStatus").Text);
                Assert.Equal("*.xml", watcher.Filter);
                Assert.True(watcher.EnableRaisingEvents);
                // The watcher uses the default scan folder.
                Assert.Equal(Folder, watcher.Path);

                // A second click toggles watching off and restores the green button.
                Ui.Click(f, "btn_eMain_Start_Sync");
                Assert.Equal(Color.LightGreen, button.BackColor);
                Assert.Equal(Ui.Text("strMessage_Watching_btn_False"), button.Text);
                Assert.Equal(Ui.Text("strMessage_Watch_Status_False"), Ui.Field<Label>(f, "UploaderStatus").Text);
            });
        }

        [Fact]
        public void A_missing_scan_folder_gives_the_lost_connection_message_and_is_made_and_watched()
        {
            // Reset deleted ScanJobs, so this subfolder does not exist when the test starts.
            string missing = Path.Combine(Ui.Dir, "ScanJobs", "gone");
            Ui.Run(() => new OptionsForm(), f =>
            {
                Ui.Field<TextBox>(f, "txt_scan_xml_path").Text = missing;
                Ui.Click(f, "btn_eMain_Start_Sync");
                // Watching starts anyway once the folder has been made.
                Assert.True(Ui.Field<bool>(f, "m_bIsWatching"));
                Assert.True(Ui.Field<FileSystemWatcher>(f, "m_Watcher").EnableRaisingEvents);
            });

            Assert.True(Directory.Exists(missing));
            Assert.NotNull(Ui.Said(Ui.Text("strMessage_Lost_Connection_3_3")));
        }

        [Fact]
        public void An_empty_scan_folder_text_gives_the_lost_connection_message_and_no_crash()
        {
            // Mono's watcher takes an empty path; the framework's throws and watching stops.
            Ui.Run(() => new OptionsForm(), f =>
            {
                // With the path text empty, the click must still complete without an exception
                // leaving the form.
                Ui.Field<TextBox>(f, "txt_scan_xml_path").Text = "";
                Ui.Click(f, "btn_eMain_Start_Sync");
            });

            Assert.NotNull(Ui.Said(Ui.Text("strMessage_Lost_Connection_3_3")));
        }

        [Fact]
        public void Status_files_update_the_inventory_and_a_hardware_error_alerts_by_tray_and_email()
        {
            // T-900 already has a row, so its status file updates it; T-901 has none and must be
            // inserted under customer 1001.
            Ui.Sql("INSERT INTO sMaintenance SET customer_id='1001', scanner_id='T-900', hardware_error_desc='No Errors'");
            Ui.Run(() => new OptionsForm(), f =>
            {
                // The address is set and both alert boxes are ticked before watching starts, so
                // the first error is reported both ways.
                Ui.Field<TextBox>(f, "send_report_email_txt").Text = "alerts@customer.example";
                Ui.Field<CheckBox>(f, "chk_Scan_Error_Email").Checked = true;
                Ui.Field<CheckBox>(f, "chk_Scan_Error_Taskbar").Checked = true;
                Ui.Click(f, "btn_eMain_Start_Sync");

                Drop("T-900.xml", StatusFile("T-900", "Paper jam"));
                // The watcher must read the file, delete it and list a Reading Scanner entry.
                Assert.True(Ui.WaitFor(() => !File.Exists(Path.Combine(Folder, "T-900.xml")) && Listed(f, "Reading Scanner")));
                Assert.True(Ui.WaitFor(() => Ui.NewMail().Length > 0 && Ui.Balloons.Count > 0));
                // Waits without asserting for m_bDirty to clear before dropping the second file.
                Ui.WaitFor(() => !Ui.Field<bool>(f, "m_bDirty"));

                Drop("T-901.xml", StatusFile("T-901", "No Errors"));
                // Polls the server until the new scanner row appears.
                Assert.True(Ui.WaitFor(() => Ui.Sql("SELECT scanner_id FROM sMaintenance WHERE scanner_id='T-901'").Contains("T-901")));
                Ui.Click(f, "btn_eMain_Start_Sync");
            });

            Assert.Contains("Paper jam", Ui.Sql("SELECT hardware_error_desc FROM sMaintenance WHERE scanner_id='T-900'"));
            Assert.Contains("<customer_id>1001</customer_id>", Ui.Sql("SELECT customer_id FROM sMaintenance WHERE scanner_id='T-901'"));
            // Single requires exactly one new mail since Reset, so the No Errors file for T-901
            // must not send one.
            var mail = Ui.NewMail().Single();
            Assert.Contains("To: alerts@customer.example", mail);
            // The sender is the account email the constructor wrote.
            Assert.Contains("From: user@customer.example", mail);
            Assert.Contains("T-900", mail);
            Assert.Contains(Ui.Balloons, b => b.Contains("Paper jam"));
        }

        [Fact]
        public void A_broken_status_file_is_logged_and_deleted()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                Ui.Click(f, "btn_eMain_Start_Sync");
                // An unclosed element makes the file unreadable XML.
                Drop("broken.xml", "<config><scanner>");
                Assert.True(Ui.WaitFor(() => !File.Exists(Path.Combine(Folder, "broken.xml")) && Listed(f, "Failure Reading Scanner")));
                Ui.Click(f, "btn_eMain_Start_Sync");
            });

            // The log entry must name on_create.
            Assert.Contains("on_create", Log());
        }

        [Fact]
        public void A_status_file_without_a_field_is_shown_as_a_failure_and_logged()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                Ui.Click(f, "btn_eMain_Start_Sync");
                // Drops the last field, so reading it leaves a null behind, which the log must
                // record as NullReferenceException.
                Drop("T-902.xml", StatusFile("T-902", "No Errors").Replace("<double_feed_count>7</double_feed_count>", ""));
                Assert.True(Ui.WaitFor(() => Listed(f, "T-902.xml     Failure Reading Scanner")));
                Ui.Click(f, "btn_eMain_Start_Sync");
            });

            Assert.Contains("NullReferenceException", Log());
        }

        [Fact]
        public void Changes_in_the_folder_resubmit_its_files_and_deletions_show_updating_inventory()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                string file = Path.Combine(Folder, "old.xml");
                // The file is there before watching begins, so only the appended space shows it to
                // the watcher as a change; the file is expected to be removed and Updating
                // Inventory listed.
                File.WriteAllText(file, "<config/>");
                Ui.Click(f, "btn_eMain_Start_Sync");
                File.AppendAllText(file, " ");
                Assert.True(Ui.WaitFor(() => !File.Exists(file) && Listed(f, "Updating Inventory")));
                Ui.Click(f, "btn_eMain_Start_Sync");
            });
        }

        [Fact]
        public void The_notification_list_is_saved_to_a_text_file_a_line_an_entry()
        {
            string saved = Path.Combine(Ui.Dir, "notifications.txt");
            // Deleted first, so ReadAllLines sees only this save.
            File.Delete(saved);
            Ui.Run(() => new OptionsForm(), f =>
            {
                var list = Ui.Field<ListBox>(f, "lstNotification");
                list.Items.Add("first entry");
                list.Items.Add("second entry");
                // The dialog opens with this name already filled in.
                Ui.Field<SaveFileDialog>(f, "dlgSaveFile").FileName = saved;
                Ui.OnDialog = d =>
                {
                    // Clicks the dialog's button whose text, with any & mnemonic removed, is Save;
                    // returning false leaves the handler in place for the next round.
                    var save = d.Controls.Cast<Control>().OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                    save?.PerformClick();
                    return save != null;
                };
                Ui.Click(f, "btnLog");
            });

            // One line per entry, in list order.
            Assert.Equal(new[] { "first entry", "second entry" }, File.ReadAllLines(saved));
        }

        [Fact]
        public void The_name_combos_job_name_and_scan_mode_update_the_preview_and_settings()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                var label = Ui.Field<Label>(f, "label_file_name");
                // At open the name is today's date as ddMMyyyy, an underscore, no job name and
                // .xlsx.
                Assert.Equal("Excel Report File Name: " + DateTime.Now.ToString("ddMMyyyy_") + ".xlsx", label.Text);

                Ui.Field<ComboBox>(f, "Custom_File_Name_First_ComboBox").SelectedItem = "YY-MM-DD";
                Ui.Field<ComboBox>(f, "Custom_File_Name_Second_ComboBox").SelectedItem = "Custom_Job_Name";
                Ui.Field<TextBox>(f, "cust_job_name_txt").Text = "Plant7";
                Ui.Field<ComboBox>(f, "GD_Scan_Mode_ComboxBox").SelectedItem = ".xls";
                // The first part is now formatted yyyy-MM-dd, the second is the job name text, and
                // .xls replaces .xlsx.
                Assert.Equal("Excel Report File Name: " + DateTime.Now.ToString("yyyy-MM-dd_") + "Plant7.xls", label.Text);
                Assert.True(Ui.Field<TextBox>(f, "cust_job_name_txt").Visible);

                Ui.Field<ComboBox>(f, "Custom_File_Name_First_ComboBox").SelectedItem = "BLANK";
                Ui.Field<ComboBox>(f, "Custom_File_Name_Second_ComboBox").SelectedItem = "BLANK";
                // With both parts BLANK, only the extension is left, with no underscore.
                Assert.Equal("Excel Report File Name: .xls", label.Text);
                Assert.False(Ui.Field<TextBox>(f, "cust_job_name_txt").Visible);
            });

            // The choices are saved when they change, so the settings hold them after the form
            // closes.
            Assert.Equal("BLANK", Properties.Settings.Default.First_File_N);
            Assert.Equal("BLANK", Properties.Settings.Default.Second_File_N);
            Assert.Equal("Plant7", Properties.Settings.Default.cust_job_name);
            Assert.Equal(".xls", Properties.Settings.Default.GD_Scan_Mode);
        }

        [Fact]
        public void Email_alerts_lock_and_save_the_address_and_the_tray_box_shows_the_icon()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                var address = Ui.Field<TextBox>(f, "send_report_email_txt");
                address.Text = "ops@customer.example";
                Ui.Field<CheckBox>(f, "chk_Scan_Error_Email").Checked = true;
                // Ticking email alerts locks the address box and sets the form's Email_Alert flag.
                Assert.False(address.Enabled);
                Assert.True(Ui.Field<bool>(f, "Email_Alert"));
                Ui.Field<CheckBox>(f, "chk_Scan_Error_Taskbar").Checked = true;
                // The tray box shows and hides the notify icon directly.
                Assert.True(Ui.Field<NotifyIcon>(f, "AlertNotifyIcon").Visible);
                Ui.Field<CheckBox>(f, "chk_Scan_Error_Taskbar").Checked = false;
                Assert.False(Ui.Field<NotifyIcon>(f, "AlertNotifyIcon").Visible);
            });

            Assert.Equal("ops@customer.example", Properties.Settings.Default.alert_email_addr);
            Assert.True(Properties.Settings.Default.rem_alert_email);
            Assert.False(Properties.Settings.Default.rem_alert_systray);
        }

        [Fact]
        public void The_address_box_takes_only_the_keys_of_an_email_address()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                // Letters, digits, _ + - @ . and backspace pass: Handled stays false.
                foreach (char key in "a7_+-@.\b")
                {
                    var press = new KeyPressEventArgs(key);
                    // Calls the private handler directly with a made-up key press, then reads
                    // Handled.
                    Ui.Call(f, "send_report_email_txt_KeyPress", Ui.Field<TextBox>(f, "send_report_email_txt"), press);
                    Assert.False(press.Handled);
                }
                // Space, comma, semicolon, < and # are swallowed: Handled becomes true.
                foreach (char key in " ,;<#")
                {
                    var press = new KeyPressEventArgs(key);
                    Ui.Call(f, "send_report_email_txt_KeyPress", Ui.Field<TextBox>(f, "send_report_email_txt"), press);
                    Assert.True(press.Handled);
                }
            });
        }

        [Fact]
        public void The_schedule_writes_ctrl_xml_and_its_copy_and_makes_the_update_folders()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                Ui.Field<TextBox>(f, "txt_frm_msi_prefix").Text = "/qn";
                // The driver date and time are expected in ctrl.xml as day, month and year without
                // separators, and as hours and minutes.
                Ui.Field<DateTimePicker>(f, "datePicker_Drv").Value = new DateTime(2027, 3, 4);
                Ui.Field<DateTimePicker>(f, "timePicker_Drv").Value = new DateTime(2027, 3, 4, 13, 45, 0);
                Ui.Field<CheckBox>(f, "checkBox_install_frm").Checked = true;
                // An interval of 2 h 30 m, expected in ctrl.xml as 150 minutes: 2 × 60 + 30.
                Ui.Field<DateTimePicker>(f, "timePicker_Interval").Value = DateTime.Today.AddHours(2).AddMinutes(30);
                // Ticking firmware auto install disables its date picker.
                Assert.False(Ui.Field<DateTimePicker>(f, "datePicker_Frm").Enabled);
                // Compares only the last path segment, driver, after turning any / into \, so the
                // check holds with either separator.
                Assert.Contains(Path.Combine(Folder, "driver").Replace('/', '\\').Split('\\').Last(), Ui.Field<Label>(f, "label_Drv_Path").Text);
            });

            var ctrl = Ctrl(Path.Combine(Ui.Dir, "ctrl.xml"));
            Assert.Equal("150", ctrl.Element("monitor_interval").Value);
            Assert.Equal("04032027", ctrl.Element("drv_install_date").Value);
            Assert.Equal("1345", ctrl.Element("drv_install_time").Value);
            Assert.Equal("false", ctrl.Element("drv_install_auto").Value);
            Assert.Equal("true", ctrl.Element("frm_install_auto").Value);
            Assert.Equal("/qn", ctrl.Element("frm_install_msi_prefix").Value);
            // The copy in ScanJobs/ctrl must match the main file exactly.
            Assert.Equal(File.ReadAllText(Path.Combine(Ui.Dir, "ctrl.xml")), File.ReadAllText(Path.Combine(Folder, "ctrl", "ctrl.xml")));
            Assert.True(Directory.Exists(Path.Combine(Folder, "driver")) && Directory.Exists(Path.Combine(Folder, "firmware")));
            // The interval is also saved as two-digit hours and minutes.
            Assert.Equal("02", Properties.Settings.Default.Scan_Update_Hours);
            Assert.Equal("30", Properties.Settings.Default.Scan_Update_Mins);
            Assert.Equal("/qn", Properties.Settings.Default.frm_msi_prefix);
        }

        // Runs the main window with the meter at the given count of 500 hours, and puts the
        // customer's count on the server back afterwards.
        static void Metered(string used, Action<OptionsForm> act)
        {
            // Saves the meter settings before the form is created.
            Properties.Settings.Default.SM_Int = used;
            Properties.Settings.Default.Entitle_Int = "500";
            Properties.Settings.Default.Save();
            // Kept so the finally can restore the server's count even if the test fails.
            string before = Ui.HoursUsed();
            try
            {
                Ui.Run(() => new OptionsForm(), act);
            }
            finally
            {
                Ui.Sql("UPDATE CubeCart_customer SET SM_Web='" + before + "' WHERE email='user@customer.example'");
            }
        }

        [Fact]
        public void A_usage_tick_counts_an_hour_on_the_server_and_warns_120_hours_before_the_end()
        {
            // From 379 of 500, the first tick makes 380 on the server and the second 381; the test
            // expects one warning mail naming 120 Hours, 500 − 380, and one balloon.
            Metered("379", f =>
            {
                Assert.True(Ui.Field<Timer>(f, "app_runtime_timer").Enabled);
                // Calls the handler directly instead of waiting for the timer.
                f.app_runtime_timer_Elapsed(f, EventArgs.Empty);
                Assert.Equal("380", Ui.HoursUsed());
                f.app_runtime_timer_Elapsed(f, EventArgs.Empty);
                // Waits up to 3 s without asserting; Assert.Single below checks the outcome.
                Ui.WaitFor(() => Ui.Balloons.Count > 0, 3000);
            });

            Assert.Equal("381", Properties.Settings.Default.SM_Int);
            var mail = Ui.NewMail().Single();
            Assert.Contains("To: user@customer.example", mail);
            Assert.Contains(Ui.Text("strMessage_Subcrip_Email_Subject") + "120 Hours", mail);
            Assert.Single(Ui.Balloons);
        }

        [Fact]
        public void At_the_entitlement_the_expiry_mail_and_message_come_and_the_meter_stops()
        {
            // From 499, one tick reaches 500, the entitlement, leaving 0 hours.
            Metered("499", f =>
            {
                // Mono cannot hand the store page to the desktop's opener, so that last step throws here.
                Assert.Throws<Win32Exception>(() => f.app_runtime_timer_Elapsed(f, EventArgs.Empty));
                // The timer must already be stopped, although the handler threw.
                Assert.False(Ui.Field<Timer>(f, "app_runtime_timer").Enabled);
                Ui.WaitFor(() => Ui.Balloons.Count > 0, 3000);
            });

            Assert.Contains(Ui.Text("strMessage_Subcrip_Email_Subject") + "0 Hours", Ui.NewMail().Single());
            Assert.NotNull(Ui.Said(Ui.Text("strMessage_Subcrip_Expired_5_5")));
            Assert.Contains(Ui.Balloons, b => b.Contains(Ui.Text("strMessage_Subcrip_Email_Expired")));
        }

        [Fact]
        public void Failures_are_written_to_the_log_folder_beside_the_program()
        {
            Ui.Run(() => new OptionsForm(), f =>
            {
                // With ctrl.xml gone, ticking the driver box is expected to fail; the failure is
                // logged under the handler's name and shown in a box captioned Options.
                File.Delete(Path.Combine(Ui.Dir, "ctrl.xml"));
                Ui.Field<CheckBox>(f, "checkBox_install_drv").Checked = true;
            });

            Assert.Contains("Drv_Frm_Int_Invoke_Value_Changed", Log());
            Assert.Contains(Ui.Messages, m => m.StartsWith("Options|"));
        }
    }
}
