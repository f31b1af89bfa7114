/*
 * Each timer tick adds one to a usage counter, saves it and compares it with an entitlement total;
 * both values are stored as strings in application settings and parsed on every tick. When the
 * counter lands exactly 120, 96, 72, 48 or 24 units before the total, the handler shows a tray
 * balloon and posts a form-encoded message to a web form whose address comes from the localized
 * resources. Once the counter reaches or passes the total, expired_subscription sends a zero-hours
 * notice and balloon. The handler then stops the timer, shows a blocking message box, opens a web
 * page, deletes a file beside the executable and exits.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Net;
using System.Text;

namespace DocListUploader
{
	public partial class OptionsForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Runs once per tick of app_runtime_timer and adds exactly one to the count, so the
        /// thresholds below are measured in ticks. A parsing error or failed web post throws out of
        /// the handler after the new count is already saved, so a missed warning is not retried on
        /// the next tick.
        /// </summary>
        public void app_runtime_timer_Elapsed(Object source, System.EventArgs e)
        {
            // Rebuilds the thread's UI culture from the current UI culture name, so every
            // LocRM.GetString lookup here and in expired_subscription resolves against the same
            // culture.
            CultureInfo ci = new CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name);
            Thread.CurrentThread.CurrentUICulture = ci;

            // SM_Int holds the running count as a decimal string; Convert.ToInt32 turns null into
            // 0 but throws on any non-numeric text.
            string start_date_used = DocListUploader.Properties.Settings.Default.SM_Int;

            int datetime = Convert.ToInt32(start_date_used);

            // The count is saved before any check, so it survives a restart and the next tick
            // resumes from it; for example, a stored "379" becomes 380 and is written back as
            // "380".
            int time_used = datetime + 1; 
            string total_time = Convert.ToString(time_used);
            DocListUploader.Properties.Settings.Default.SM_Int = total_time;
            DocListUploader.Properties.Settings.Default.Save();

            // Runs on every tick, right after the save and before the entitlement is read or any
            // alert is decided.
            SM_Update_Web();
            // Entitle_Int is the total allowed count, also kept as a string; int.Parse below
            // throws if it is null or not numeric.
            string SMTime = DocListUploader.Properties.Settings.Default.Entitle_Int;
            // The executable's startup folder, used in this handler only to locate the file
            // deleted on expiry.
            string root = System.Windows.Forms.Application.StartupPath;

            // Only a negative stored count skips both the warnings and the expiry path, though the
            // count is still incremented and saved above.
            if (time_used >= 0)
            {
                // Reparses the string just saved, which always equals time_used.
                int sent_time = int.Parse(total_time); 
                int total_SMTime = int.Parse(SMTime); 
                // Warnings are checked only while the count is below the total; the expiry check
                // after this block runs regardless of this test.
                if (sent_time <  total_SMTime)
                {
                    // Hours before expiry at which warnings fire; the same number is printed into
                    // the balloon text and the email subject and body.
                    int first = 120;
                    int second = 96;
                    int third = 72;
                    int fourth = 48;
                    int fifth = 24;

                    // Worked example with Entitle_Int "500": the warnings fall on counts 380, 404,
                    // 428, 452 and 476. If the total is below 120, the early thresholds go
                    // negative and never match a non-negative count, so those warnings never
                    // appear.
                    int first_alert_expire = total_SMTime - first;
                    int second_alert_expire = total_SMTime - second;
                    int third_alert_expire = total_SMTime - third;
                    int fourth_alert_expire = total_SMTime - fourth;
                    int fifth_alert_expire = total_SMTime - fifth;

                    // Exact equality means each warning fires on one tick only, and a count that
                    // skips the value never triggers it. The five tests are separate ifs, but the
                    // thresholds differ, so at most one matches per tick.
                    if(sent_time == first_alert_expire)
                    {

                        // BALLOON_TIMER sets the display time. The text is a localized prefix, the
                        // hours number, a localized suffix and a third localized line after blank
                        // lines.
                        this.AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Subcrip_SysTray_1_3", CultureInfo.CurrentUICulture) + first + LocRM.GetString("strMessage_Subcrip_SysTray_2_3", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_SysTray_3_3", CultureInfo.CurrentUICulture), ToolTipIcon.Warning);

                        // send an email too 
 
                        string recipient = send_alerts_email;
                        // The hours number sits between the localized subject text and a literal "
                        // Hours" suffix, so only the leading text follows the culture.
                        string subject = "✪" + LocRM.GetString("strMessage_Subcrip_Email_Subject", CultureInfo.CurrentUICulture) + first + " Hours ✪";
                        string email = "support@welletix.com";
                        // Eight localized fragments joined by blank lines, with the hours value
                        // inserted between fragments 3 and 4.
                        string message2 = "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_1_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_2_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_3_8", CultureInfo.CurrentUICulture) + first + LocRM.GetString("strMessage_Subcrip_Email_Mess_4_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_5_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_6_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_7_8", CultureInfo.CurrentUICulture) + "\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_8_8", CultureInfo.CurrentUICulture);
                        // The form endpoint is read from the resources, so each culture can post
                        // to its own address.
                        string url2 = LocRM.GetString("strMessage_Formmail", CultureInfo.CurrentUICulture);


                        // Creating the request does not contact the server; the connection opens
                        // at GetRequestStream.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url2);
                        // Set values for the request back
                        string proxy = null;

                        // Builds the body as key=value pairs joined by ampersands. The recipient
                        // comes from send_alerts_email and the email field is a fixed sender
                        // address.
                        string postData = String.Format("recipient={0}&subject={1}&email={2}&Message={3}",
                            recipient, subject, email, message2);
                        // ContentLength must be the UTF-8 byte count, not the character count:
                        // each "✪" in the subject takes three bytes, so subject.Length would
                        // undercount.
                        byte[] send = Encoding.UTF8.GetBytes(postData);
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        // Method, ContentType, ContentLength and Proxy must all be set before
                        // GetRequestStream, because changing them after the request has started
                        // throws.
                        request.ContentLength = send.Length;
                        // Replaces the default system proxy with a WebProxy that has no address,
                        // so the post goes straight to the endpoint.
                        request.Proxy = new WebProxy(proxy, true);
                        // A fresh cookie container per request, so cookies the endpoint sets last
                        // only for this one exchange.
                        request.CookieContainer = new CookieContainer();

                        // Do the POST
                        Stream sout = request.GetRequestStream();
                        // Writes exactly ContentLength bytes; a different number of bytes would
                        // make the request fail.
                        sout.Write(send, 0, send.Length);
                        sout.Flush();
                        // Closing the request stream completes the body. GetResponse on the next
                        // line then blocks until the server answers and throws a WebException for
                        // error status codes.
                        sout.Close();

                        // Do the receive
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        // Reading the body to the end keeps this tick waiting for the full reply
                        // from the form endpoint.
                        Stream sin = response.GetResponseStream();

                        StreamReader r = new StreamReader(sin);
                        string response1 = r.ReadToEnd();
                        response.Close();

                    }

                    // Same steps as the 120 case, with the 96 threshold; with a total of 500 this
                    // is count 404.
                    if(sent_time == second_alert_expire)
                    {
                        this.AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Subcrip_SysTray_1_3", CultureInfo.CurrentUICulture) + second + LocRM.GetString("strMessage_Subcrip_SysTray_2_3", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_SysTray_3_3", CultureInfo.CurrentUICulture), ToolTipIcon.Warning);
                        // send an email too 
                        string recipient = send_alerts_email;
                        string subject = "✪" + LocRM.GetString("strMessage_Subcrip_Email_Subject", CultureInfo.CurrentUICulture) + second + " Hours ✪";
                        string email = "support@welletix.com";
                        string message2 = "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_1_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_2_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_3_8", CultureInfo.CurrentUICulture) + second + LocRM.GetString("strMessage_Subcrip_Email_Mess_4_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_5_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_6_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_7_8", CultureInfo.CurrentUICulture) + "\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_8_8", CultureInfo.CurrentUICulture);
                        string url2 = LocRM.GetString("strMessage_Formmail", CultureInfo.CurrentUICulture);


                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url2);
                        // Set values for the request back
                        string proxy = null;

                        string postData = String.Format("recipient={0}&subject={1}&email={2}&Message={3}",
                            recipient, subject, email, message2);
                        byte[] send = Encoding.UTF8.GetBytes(postData);
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = send.Length;
                        request.Proxy = new WebProxy(proxy, true);
                        request.CookieContainer = new CookieContainer();

                        // Do the POST
                        Stream sout = request.GetRequestStream();
                        sout.Write(send, 0, send.Length);
                        sout.Flush();
                        sout.Close();

                        // Do the receive
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        Stream sin = response.GetResponseStream();

                        StreamReader r = new StreamReader(sin);
                        string response1 = r.ReadToEnd();
                        response.Close();

                    }

                    // Same steps 72 hours before the total, which is count 428 when the total is
                    // 500.
                    if(sent_time == third_alert_expire)
                    {
                        this.AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Subcrip_SysTray_1_3", CultureInfo.CurrentUICulture) + third + LocRM.GetString("strMessage_Subcrip_SysTray_2_3", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_SysTray_3_3", CultureInfo.CurrentUICulture), ToolTipIcon.Warning);
                        // send an email too 
                        string recipient = send_alerts_email;
                        string subject = "✪" + LocRM.GetString("strMessage_Subcrip_Email_Subject", CultureInfo.CurrentUICulture) + third + " Hours ✪";
                        string email = "support@welletix.com";
                        string message2 = "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_1_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_2_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_3_8", CultureInfo.CurrentUICulture) + third + LocRM.GetString("strMessage_Subcrip_Email_Mess_4_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_5_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_6_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_7_8", CultureInfo.CurrentUICulture) + "\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_8_8", CultureInfo.CurrentUICulture);
                        string url2 = LocRM.GetString("strMessage_Formmail", CultureInfo.CurrentUICulture);


                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url2);
                        // Set values for the request back
                        string proxy = null;

                        string postData = String.Format("recipient={0}&subject={1}&email={2}&Message={3}",
                            recipient, subject, email, message2);
                        byte[] send = Encoding.UTF8.GetBytes(postData);
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = send.Length;
                        request.Proxy = new WebProxy(proxy, true);
                        request.CookieContainer = new CookieContainer();

                        // Do the POST
                        Stream sout = request.GetRequestStream();
                        sout.Write(send, 0, send.Length);
                        sout.Flush();
                        sout.Close();

                        // Do the receive
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        Stream sin = response.GetResponseStream();

                        StreamReader r = new StreamReader(sin);
                        string response1 = r.ReadToEnd();
                        response.Close();

                    }

                    // Same steps 48 hours before the total, which is count 452 for a total of 500.
                    if(sent_time == fourth_alert_expire)
                    {
                        this.AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Subcrip_SysTray_1_3", CultureInfo.CurrentUICulture) + fourth + LocRM.GetString("strMessage_Subcrip_SysTray_2_3", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_SysTray_3_3", CultureInfo.CurrentUICulture), ToolTipIcon.Warning);
                        // send an email too 
                        string recipient = send_alerts_email;
                        string subject = "✪" + LocRM.GetString("strMessage_Subcrip_Email_Subject", CultureInfo.CurrentUICulture) + fourth + " Hours ✪";
                        string email = "support@welletix.com";
                        string message2 = "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_1_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_2_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_3_8", CultureInfo.CurrentUICulture) + fourth + LocRM.GetString("strMessage_Subcrip_Email_Mess_4_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_5_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_6_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_7_8", CultureInfo.CurrentUICulture) + "\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_8_8", CultureInfo.CurrentUICulture);
                        string url2 = LocRM.GetString("strMessage_Formmail", CultureInfo.CurrentUICulture);


                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url2);
                        // Set values for the request back
                        string proxy = null;

                        string postData = String.Format("recipient={0}&subject={1}&email={2}&Message={3}",
                            recipient, subject, email, message2);
                        byte[] send = Encoding.UTF8.GetBytes(postData);
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = send.Length;
                        request.Proxy = new WebProxy(proxy, true);
                        request.CookieContainer = new CookieContainer();

                        // Do the POST
                        Stream sout = request.GetRequestStream();
                        sout.Write(send, 0, send.Length);
                        sout.Flush();
                        sout.Close();

                        // Do the receive
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        Stream sin = response.GetResponseStream();

                        StreamReader r = new StreamReader(sin);
                        string response1 = r.ReadToEnd();
                        response.Close();

                    }

                   // Last warning, 24 hours before the total, which is count 476 for a total of
                   // 500; the next event is the total itself.
                   if(sent_time == fifth_alert_expire)
                    {
                        this.AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Subcrip_SysTray_1_3", CultureInfo.CurrentUICulture) + fifth + LocRM.GetString("strMessage_Subcrip_SysTray_2_3", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_SysTray_3_3", CultureInfo.CurrentUICulture), ToolTipIcon.Warning);
                        // send an email too 
                        string recipient = send_alerts_email;
                        string subject = "✪" + LocRM.GetString("strMessage_Subcrip_Email_Subject", CultureInfo.CurrentUICulture) + fifth + " Hours ✪";
                        string email = "support@welletix.com";
                        string message2 = "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_1_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_2_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_3_8", CultureInfo.CurrentUICulture) + fifth + LocRM.GetString("strMessage_Subcrip_Email_Mess_4_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_5_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_6_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_7_8", CultureInfo.CurrentUICulture) + "\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_8_8", CultureInfo.CurrentUICulture);
                        string url2 = LocRM.GetString("strMessage_Formmail", CultureInfo.CurrentUICulture);


                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url2);
                        // Set values for the request back
                        string proxy = null;

                        string postData = String.Format("recipient={0}&subject={1}&email={2}&Message={3}",
                            recipient, subject, email, message2);
                        byte[] send = Encoding.UTF8.GetBytes(postData);
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = send.Length;
                        request.Proxy = new WebProxy(proxy, true);
                        request.CookieContainer = new CookieContainer();

                        // Do the POST
                        Stream sout = request.GetRequestStream();
                        sout.Write(send, 0, send.Length);
                        sout.Flush();
                        sout.Close();

                        // Do the receive
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        Stream sin = response.GetResponseStream();

                        StreamReader r = new StreamReader(sin);
                        string response1 = r.ReadToEnd();
                        response.Close();

                    }

                }
					// Uses >= rather than ==, so a count already past the total, for example after
					// Entitle_Int was lowered below the stored count, still triggers expiry.
					if (sent_time >= total_SMTime)
                    {
                        // Sends the zero-hours email and balloon first. If that post throws, the
                        // timer keeps running, and the next tick, with the count still at or above
                        // the total, runs the whole expiry path again.
                        expired_subscription();

                        // Stopped before the modal dialog, so no further ticks increment the count
                        // or rerun this path while the message is shown.
                        app_runtime_timer.Stop();

                        // Blocks until the user dismisses the box; the text includes the raw
                        // Entitle_Int string as the total.
                        MessageBox.Show(LocRM.GetString("strMessage_Subcrip_Expired_1_5", CultureInfo.CurrentUICulture) + SMTime + LocRM.GetString("strMessage_Subcrip_Expired_2_5", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Expired_3_5", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Expired_4_5", CultureInfo.CurrentUICulture), LocRM.GetString("strMessage_Subcrip_Expired_5_5", CultureInfo.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Hands the http link to the shell, which opens it with the default
                        // handler for web links.
                        Process.Start("http://www.welletix.com/scan2maintenance");
                        // Removes the XML file in the executable's folder; File.Delete does
                        // nothing if the file is already gone. SM_Int and Entitle_Int are not
                        // changed here.
                        File.Delete(root + "\\web_safs_config.xml");
                        // Ends the application's message loops and closes its forms once the user
                        // has seen the dialog and the page launch has been requested.
                        Application.Exit();
                    }

            }
        }

        /// <summary>
        /// Posts the same form message as the warnings with 0 as the hours value, then shows a
        /// warning balloon. The post comes first, so an exception from it means the balloon is
        /// never shown.
        /// </summary>
        public void expired_subscription()
        {
            // send an email too 
						string recipient = send_alerts_email;
                        // The integer 0 is concatenated as "0", filling the same hours slot as in
                        // the warning subjects.
                        string subject = "✪" + LocRM.GetString("strMessage_Subcrip_Email_Subject", CultureInfo.CurrentUICulture) + 0 + " Hours ✪";

                        string email = "support@welletix.com";
                        // Same eight-fragment body as the warnings, with the string "0" in the
                        // hours slot.
                        string message2 = "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_1_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_2_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_3_8", CultureInfo.CurrentUICulture) + "0" + LocRM.GetString("strMessage_Subcrip_Email_Mess_4_8", CultureInfo.CurrentUICulture) + "\r\n\r\n" + LocRM.GetString("strMessage_Subcrip_Email_Mess_5_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_6_8", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_7_8", CultureInfo.CurrentUICulture) + "\n\r" + LocRM.GetString("strMessage_Subcrip_Email_Mess_8_8", CultureInfo.CurrentUICulture);
                        string url2 = LocRM.GetString("strMessage_Formmail", CultureInfo.CurrentUICulture);

                        // Same request setup as the warning branches: UTF-8 body, exact
                        // ContentLength, a proxy with no address and a fresh cookie container, all
                        // set before the request stream opens.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url2);
                        // Set values for the request back
                        string proxy = null;

                        string postData = String.Format("recipient={0}&subject={1}&email={2}&Message={3}",
                            recipient, subject, email, message2);
                        byte[] send = Encoding.UTF8.GetBytes(postData);
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = send.Length;
                        request.Proxy = new WebProxy(proxy, true);
                        request.CookieContainer = new CookieContainer();

                        // Do the POST
                        Stream sout = request.GetRequestStream();
                        // Write, flush and close complete the body before GetResponse waits for
                        // the server's reply.
                        sout.Write(send, 0, send.Length);
                        sout.Flush();
                        sout.Close();


                        // Do the receive
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        // Reading the response to the end means the balloon below appears only
                        // after the server has answered.
                        Stream sin = response.GetResponseStream();

                        StreamReader r = new StreamReader(sin);
                        string response1 = r.ReadToEnd();
                        response.Close();

        // Leads with strMessage_Subcrip_Email_Expired instead of the tray prefix, followed by 0
        // and the same two trailing fragments as the warning balloons.
        this.AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Subcrip_Email_Expired", CultureInfo.CurrentUICulture) + 0 + LocRM.GetString("strMessage_Subcrip_SysTray_2_3", CultureInfo.CurrentUICulture) + "\n\r\n\r" + LocRM.GetString("strMessage_Subcrip_SysTray_3_3", CultureInfo.CurrentUICulture), ToolTipIcon.Warning);
        }
	}
}
