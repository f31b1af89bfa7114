/*
 * Handles file-creation events for the options form: NEWOnCreated parses a scanner status XML file
 * and asks a web service about that scanner. By the byte count of a reply read, it then sends an
 * UPDATE or INSERT statement for the scanner's row as a URL parameter, and on a hardware error it
 * may show a tray balloon or post an alert form. LOCKEDOnCreated and TESTOnCreated only wait for
 * or open the new file and then delete it. All three share m_Sb, a status line of path, action and
 * time, and m_bDirty. A handler does its work only while m_bDirty is false and sets it true first;
 * none of them clears it, so once it is set every later event skips its file. NEWOnCreated ends by
 * calling Read_Scanner_SQL unless it caught an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using DocListUploader.Properties;

namespace DocListUploader
{
    public partial class OptionsForm : Form
    {
        #region watcher_events

        #region New_Watcher_Event

        /// <summary>
        /// Prepares a value to sit inside a quoted SQL literal carried in a URL query. Null gives
        /// an empty string, and each backslash and single quote is doubled so the value cannot end
        /// its literal. Uri.EscapeDataString then percent-encodes the result so characters such as
        /// &amp; or # cannot end the sql parameter. Example: a\b c becomes a\\b c and then
        /// a%5C%5Cb%20c.
        /// </summary>
        private static string SqlValue(string value)
        {
            if (value == null)
                return string.Empty;
            return Uri.EscapeDataString(value.Replace("\\", "\\\\").Replace("'", "''"));
        }

        /// <summary>
        /// The file is deleted after the web exchange finishes, or at once when it is not
        /// well-formed XML; any other failure is logged and leaves the file in place.
        /// </summary>
        private void NEWOnCreated(object sender, FileSystemEventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name);
            Thread.Sleep(6);
            // When m_bDirty is already set the file is neither read nor deleted, and only
            // Read_Scanner_SQL runs.
            if (!m_bDirty)
            {
                m_Sb.Remove(0, m_Sb.Length);
                m_Sb.Append(e.FullPath);
                m_Sb.Append(" ");
                m_Sb.Append("    Reading Scanner");
                m_Sb.Append("    ");
                m_Sb.Append(System.DateTime.Now.ToString());
                m_bDirty = true;
                string File_Path = e.FullPath;
                try
                {
                    
                    // FileShare.Read lets other readers open the file but keeps writers out while
                    // it is parsed.
                    FileStream myStreamXML = new FileStream(File_Path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    try
                    {
                     XmlDocument xmlXMLdocument = new XmlDocument();
                    xmlXMLdocument.Load(myStreamXML);
                    // The stream is closed as soon as Load returns so that this method's own
                    // handle does not block the File.Delete after the web exchange.
                    myStreamXML.Close();
                    myStreamXML.Dispose();

                    // Expected shape: a config element whose first child node holds the fields as
                    // child elements, e.g.
                    // <config><any><scanner_id>…</scanner_id>…</any></config>. With no config
                    // element the indexer gives null, and a missing field makes SelectSingleNode
                    // return null; either way a NullReferenceException follows, which the outer
                    // catch logs.
                    XmlNodeList nodeListXML = xmlXMLdocument.GetElementsByTagName("config");

                    string scanner_id = nodeListXML[0].FirstChild.SelectSingleNode("scanner_id").InnerText;
                    string scanner_loc = nodeListXML[0].FirstChild.SelectSingleNode("scanner_loc").InnerText;
                    string model_name = nodeListXML[0].FirstChild.SelectSingleNode("model_name").InnerText;
                    string driver_ver1 = nodeListXML[0].FirstChild.SelectSingleNode("driver_ver").InnerText;
                    string firmware_ver = nodeListXML[0].FirstChild.SelectSingleNode("firmware_ver").InnerText;
                    string last_sync_date = nodeListXML[0].FirstChild.SelectSingleNode("last_sync_date").InnerText;
                    string total_scan_count = nodeListXML[0].FirstChild.SelectSingleNode("total_scan_count").InnerText;
                    string led_count = nodeListXML[0].FirstChild.SelectSingleNode("led_count").InnerText;
                    string P01_count = nodeListXML[0].FirstChild.SelectSingleNode("P01_count").InnerText;
                    string P02_count = nodeListXML[0].FirstChild.SelectSingleNode("P02_count").InnerText;
                    string P03_count = nodeListXML[0].FirstChild.SelectSingleNode("P03_count").InnerText;
                    string R01_count = nodeListXML[0].FirstChild.SelectSingleNode("R01_count").InnerText;
                    string R02_count = nodeListXML[0].FirstChild.SelectSingleNode("R02_count").InnerText;
                    string R03_count = nodeListXML[0].FirstChild.SelectSingleNode("R03_count").InnerText;
                    string hardware_error = nodeListXML[0].FirstChild.SelectSingleNode("hardware_error").InnerText;
                    string hardware_error_desc = nodeListXML[0].FirstChild.SelectSingleNode("hardware_error_desc").InnerText;
                    // The elements last_driver_code and last_driver_code_date are read into the
                    // variables last_driver_error and last_driver_error_date.
                    string last_driver_error = nodeListXML[0].FirstChild.SelectSingleNode("last_driver_code").InnerText;
                    string last_driver_error_desc = nodeListXML[0].FirstChild.SelectSingleNode("last_driver_error_desc").InnerText;
                    string last_driver_error_date = nodeListXML[0].FirstChild.SelectSingleNode("last_driver_code_date").InnerText;
                    string last_check_date = nodeListXML[0].FirstChild.SelectSingleNode("last_scanner_check_date").InnerText;
                    string scanner_connected = nodeListXML[0].FirstChild.SelectSingleNode("scanner_connected").InnerText;
                    string double_feed_count = nodeListXML[0].FirstChild.SelectSingleNode("double_feed_count").InnerText;


                    //Check to see if Scanner is registered
                        string username = "YOUR_USERNAME";
                        string password = "YOUR_PASSWORD";
                        String SkeySQL = DocListUploader.Properties.Settings.Default.customer_id;

                        // A failure or timeout of this 10-second GET makes GetResponse throw, and
                        // the outer catch logs it while keeping the file.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.welletix.example/members/http_sMain_Profile_Check.php?customer_id=" + SkeySQL + "" + "&scanner_id="+ scanner_id +  "&slogin=Login");
                        request.Method = "GET";
                        request.Timeout = 10000;
                        request.Credentials = new NetworkCredential(username, password);

                        WebResponse response = request.GetResponse();
                        System.IO.Stream resStream = response.GetResponseStream();
                        // The reply is read in chunks of up to 1024 bytes, and the byte count of
                        // each single Read decides the action: exactly 31 leads to an UPDATE,
                        // exactly 74 to an INSERT, and any other count reads on. Example: a reply
                        // arriving as one 31-byte read takes the UPDATE branch. The same reply
                        // split into reads of 20 and 11 bytes matches neither, and the loop ends
                        // at a count of 0 with no statement sent.
                        int count = 0;
                        byte[] buf = new byte[1024];
                        do
                        {
                            count = resStream.Read(buf, 0, buf.Length);
                                if (count == 31)
                                {
                                    // Updates at most one row keyed by scanner_id with every field
                                    // read above, each passed through SqlValue; out=y is a
                                    // separate query parameter.
                                    HttpWebRequest request2 = (HttpWebRequest)WebRequest.Create("http://www.welletix.example/members/http_xml_sMain.php?sql=UPDATE`sMaintenance`SET`scanner_id`= '"+ SqlValue(scanner_id) +"',`scanner_loc`= '"+ SqlValue(scanner_loc) +"',`model_name`= '"+ SqlValue(model_name) +"',`driver_ver`= '"+ SqlValue(driver_ver1) +"',`firmware_ver`= '"+ SqlValue(firmware_ver) +"',`last_sync_date`= '"+ SqlValue(last_sync_date) +"',`total_scan_count`= '"+ SqlValue(total_scan_count) +"',`led_count`= '"+ SqlValue(led_count) +"',`P01_count`= '"+ SqlValue(P01_count) +"',`P02_count`= '"+ SqlValue(P02_count) +"',`P03_count`= '"+ SqlValue(P03_count) +"',`R01_count`= '"+ SqlValue(R01_count) +"',`R02_count`= '"+ SqlValue(R02_count) +"',`R03_count`= '"+ SqlValue(R03_count) +"',`hardware_error`= '"+ SqlValue(hardware_error) +"',`hardware_error_desc`= '"+ SqlValue(hardware_error_desc) +"',`last_driver_code`= '"+ SqlValue(last_driver_error) +"',`last_driver_error_desc`= '"+ SqlValue(last_driver_error_desc) +"',`last_driver_code_date`= '"+ SqlValue(last_driver_error_date) +"',`last_scanner_check_date`= '"+ SqlValue(last_check_date) +"',`scanner_connected`= '"+ SqlValue(scanner_connected) +"',`double_feed_count`= '"+ SqlValue(double_feed_count) +"'WHERE scanner_id='"+ SqlValue(scanner_id) +"' LIMIT 1 ;&out=y");
                                    request2.Method = "GET";
                                    request2.Timeout = 10000;
                                    request2.Credentials = new NetworkCredential(username, password);

                                    // The update reply is disposed unread. The check response is
                                    // closed here, and the break below stops the loop before
                                    // resStream is read again.
                                    using (WebResponse response2 = request2.GetResponse())
                                    {
                                        response.Close();
                                    }

                                    // The comparison is exact and case-sensitive, so any other
                                    // description, e.g. "no errors" or an empty string, raises the
                                    // alerts.
                                    if (hardware_error_desc != "No Errors")
                                    {

                                        if (chk_Scan_Error_Taskbar.Checked == true)
                                        {
                                            AlertNotifyIcon.ShowBalloonTip(BALLOON_TIMER, "WelleTix - Scan2Maintenance", LocRM.GetString("strMessage_Error_SysTray_1_2", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)) + "\r\n" + LocRM.GetString("strMessage_Error_SysTray_2_2", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)) + model_name + "\r\nSerial Number: " + scanner_id + "\r\nScanner is located at: " + scanner_loc + "\r\nError Description: " + hardware_error_desc + "\r\nError Code: " + hardware_error, ToolTipIcon.Info);
                                        }
                                        // The alert goes out by posting a form: the recipient
                                        // comes from the report address box and the sender from
                                        // send_alerts_email.
                                        if (Email_Alert == true)
                                        {
                                            string RecipientEmail = send_report_email_txt.Text;
                                            string Mail_Subject = "✭" + LocRM.GetString("strMessage_Email_Subject", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)) + model_name + " - Serial #: " + scanner_id + " - Location: " + scanner_loc + "✭";
                                            string EmailSender = send_alerts_email;
                                            string Scanner_Model = model_name;
                                            string Scanner_Serial_Number = scanner_id + "\r\n\r\nScanner_Location: " + scanner_loc;

                                            // Spaces, tabs and line breaks are stripped so model
                                            // and code each form one search word; the format
                                            // string already encodes = as %3D and + as %2B.
                                            // Example: model "DS 520" and code "E 12" give the
                                            // query q%3DDS520%2BError%2BE12.
                                            string errorURLModelName = model_name.Replace(" ", "").Replace("\t", "").Replace("\n", "").Replace("\r", "");
                                            string errorCodeName = hardware_error.Replace(" ", "").Replace("\t", "").Replace("\n", "").Replace("\r", "");
                                            string GoogleLinkEncoded = string.Format("http://www.google.com/search?q%3D{0}%2BError%2B{1}",errorURLModelName,errorCodeName);
                                            string ErrorDescLink = string.Format("http://www.welletix.example/10");


                                            string ErrorDescription = hardware_error_desc + "\r\n\r\n" + LocRM.GetString("strMessage_Error_Desc_1_3", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)) + hardware_error + "\r\n\r\n" + LocRM.GetString("strMessage_Error_Desc_2_3", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)) + ErrorDescLink + "\r\n\r\n" + LocRM.GetString("strMessage_Error_Desc_3_3", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)) + GoogleLinkEncoded + "";

                                            // The form endpoint is itself a localized resource
                                            // string, so it can differ with the UI culture.
                                            string request_url =LocRM.GetString("strMessage_Formmail", new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name)); ;
                                          
                                            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(request_url);
                                            Object httpWReq_PROXY = null;

                                            // Every field is percent-encoded, so the body is plain
                                            // ASCII and data.Length equals its character count;
                                            // the star in the subject, for one, becomes %E2%9C%AD.
                                            string postData = string.Format("recipient={0}&subject={1}&email={2}&Scanner_Model={3}&Scanner_Serial_Number={4}&Error_Description={5}", Uri.EscapeDataString(RecipientEmail), Uri.EscapeDataString(Mail_Subject), Uri.EscapeDataString(EmailSender), Uri.EscapeDataString(Scanner_Model), Uri.EscapeDataString(Scanner_Serial_Number), Uri.EscapeDataString(ErrorDescription));
                                            byte[] data = Encoding.UTF8.GetBytes(postData);

                                            httpWReq.Method = "POST";
                                            httpWReq.ContentType = "application/x-www-form-urlencoded";
                                            httpWReq.ContentLength = data.Length;
                                            // A WebProxy whose address is null passes requests
                                            // straight through, so this post goes directly to the
                                            // host.
                                            httpWReq.Proxy = new WebProxy(httpWReq_PROXY as string, true);
                                            httpWReq.CookieContainer = new CookieContainer();


                                            // The body is written and its stream closed before
                                            // GetResponse, which then waits for the reply.
                                            Stream newStream = httpWReq.GetRequestStream();
                                            newStream.Write(data, 0, data.Length);
                                            newStream.Flush();
                                            newStream.Close();


                                            // The reply is read to the end and dropped. A failure
                                            // throws to the outer catch after the UPDATE has
                                            // already gone out, and the XML file stays on disk.
                                            HttpWebResponse response3 = (HttpWebResponse)httpWReq.GetResponse();
                                            Stream receiveStream = response3.GetResponseStream();

                                            StreamReader readStream = new StreamReader(receiveStream);
                                            readStream.ReadToEnd();
                                            response3.Close();
                                        }

                                    }



                                    break;

                                }

                                if (count == 74)
                                {
                  
                                    // Unlike the UPDATE, the inserted row also carries the
                                    // customer id from settings, and no alert is raised on this
                                    // path.
                                    HttpWebRequest request2 = (HttpWebRequest)WebRequest.Create("http://www.welletix.example/members/http_xml_sMain.php?sql=INSERT INTO`sMaintenance`SET`customer_id`= '" + SqlValue(SkeySQL) + "',`scanner_id`= '" + SqlValue(scanner_id) +"',`scanner_loc`= '"+ SqlValue(scanner_loc)+"',`model_name`= '"+ SqlValue(model_name) +"',`driver_ver`= '"+ SqlValue(driver_ver1) +"',`firmware_ver`= '"+ SqlValue(firmware_ver) +"',`last_sync_date`= '"+ SqlValue(last_sync_date) +"',`total_scan_count`= '"+ SqlValue(total_scan_count) +"',`led_count`= '"+ SqlValue(led_count) +"',`P01_count`= '"+ SqlValue(P01_count) +"',`P02_count`= '"+ SqlValue(P02_count) +"',`P03_count`= '"+ SqlValue(P03_count) +"',`R01_count`= '"+ SqlValue(R01_count) +"',`R02_count`= '"+ SqlValue(R02_count) +"',`R03_count`= '"+ SqlValue(R03_count) +"',`hardware_error`= '"+ SqlValue(hardware_error) +"',`hardware_error_desc`= '"+ SqlValue(hardware_error_desc) +"',`last_driver_code`= '"+ SqlValue(last_driver_error) +"',`last_driver_error_desc`= '"+ SqlValue(last_driver_error_desc) +"',`last_driver_code_date`= '"+ SqlValue(last_driver_error_date) +"',`last_scanner_check_date`= '"+ SqlValue(last_check_date) +"',`scanner_connected`= '"+ SqlValue(scanner_connected) +"',`double_feed_count`= '"+ SqlValue(double_feed_count) +"'+&out=y");
                                    request2.Method = "GET";
                                    request2.Timeout = 10000;
                                    request2.Credentials = new NetworkCredential(username, password);

                                    using (WebResponse response2 = request2.GetResponse())
                                    {
                                        response.Close();
                                    }

                                    break;
                                }

                        } while (count > 0);

                        // Reached after a matching branch or when the check reply ends with no
                        // match; either way the status file is removed.
                        File.Delete(File_Path);
                        response.Close();
                        resStream.Close();
                }
                catch (XmlException a)
                {
                    // Load throws XmlException for a file that is not well-formed; such a file is
                    // logged and deleted, so it is not read again.
                    CreateLogFiles testlog = new CreateLogFiles();
                    testlog.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call on_create()\r\n==>Event: Trying to run on_create()\r\n==>Application Error Message: " + a);
             
                    // Load threw before the stream was closed above, so its handle is released
                    // here; while it stayed open, the File.Delete below could fail on the file.
                    myStreamXML.Close();
                    myStreamXML.Dispose();
                    m_Sb.Remove(0, m_Sb.Length);
                    m_Sb.Append(File_Path);
                    m_Sb.Append(" ");
                    m_Sb.Append("    Failure Reading Scanner");
                    m_Sb.Append("    ");
                    m_Sb.Append(System.DateTime.Now.ToString());
                    m_bDirty = true;
                    File.Delete(File_Path);
                    return;
                }

              

                }
                catch (Exception ex)
                {
                    // Any other failure, such as a network error or a missing field, is logged
                    // with the same status text, but the file is kept and Read_Scanner_SQL is
                    // skipped.
                    CreateLogFiles testlog = new CreateLogFiles();
                    testlog.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call on_create()\r\n==>Event: Trying to run on_create()\r\n==>Application Error Message: " + ex);
                    m_Sb.Remove(0, m_Sb.Length);
                    m_Sb.Append(File_Path + "     Failure Reading Scanner    " + System.DateTime.Now.ToString());
                    m_bDirty = true;
                    return;
                }
            }
            

            Read_Scanner_SQL();
        }
        #endregion

        #region Locked_Log_Watcher_Event

        /// <summary>
        /// Waits until the new file can be opened for writing, then deletes it without reading it.
        /// </summary>
        private void LOCKEDOnCreated(object sender, FileSystemEventArgs e)
        {
            if (!m_bDirty)
            {
                m_Sb.Remove(0, m_Sb.Length);
                m_Sb.Append(e.FullPath);
                m_Sb.Append(" ");
                m_Sb.Append(" Reading Scanner");
                m_Sb.Append("    ");
                m_Sb.Append(System.DateTime.Now.ToString());
                m_bDirty = true;
                #region LOCKED LOGIC
                string File_Path = e.FullPath;
                #endregion
                FileStream stream = null;

                // Each attempt that throws IOException, as when another process still holds the
                // file, waits 50 ms and retries with no limit. A successful open leaves stream
                // non-null, which ends the loop. If the file vanished meanwhile, OpenOrCreate
                // makes an empty one for the Delete below; other exceptions leave the handler.
                while (stream == null)
                {
                    try
                    {
                        using (stream = new FileStream(File_Path, FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            var temp = stream.CanWrite;
                        }
                    }
                    catch (IOException)
                    {
                        // file is locked, wait a few ms and try again
                        Thread.Sleep(50);
                    }
                }
                // m_bDirty stays set and Read_Scanner_SQL is not called on this path.
                File.Delete(e.FullPath);
            }
        }
        #endregion
        #region Created_Test_Watcher_Event

        /// <summary>
        /// Removes the new file without reading its content.
        /// </summary>
        private void TESTOnCreated(object sender, FileSystemEventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name);
            Thread.Sleep(6);
            if (!m_bDirty)
            {
                m_Sb.Remove(0, m_Sb.Length);
                m_Sb.Append(e.FullPath);
                m_Sb.Append(" ");
                m_Sb.Append(" Reading Scanner");
                m_Sb.Append("    ");
                m_Sb.Append(System.DateTime.Now.ToString());
                m_bDirty = true;

              
                #region LOCKED LOGIC
                string File_Path = e.FullPath;
                #endregion
                try
                {
                    // FileShare.Delete lets the File.Delete inside succeed while stream2 still
                    // holds the file. The open itself fails while another process holds the file,
                    // and the outer catch handles that.
                    using (FileStream stream2 = new FileStream(File_Path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete))
                    {
                    try
                    {

                      File.Delete(File_Path);
                    }
                    catch (XmlException a)
                    {
                        CreateLogFiles testlog = new CreateLogFiles();
                        testlog.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call on_create()\r\n==>Event: Trying to run on_create()\r\n==>Application Error Message: " + a);
                        m_Sb.Remove(0, m_Sb.Length);
                        m_Sb.Append(File_Path);
                        m_Sb.Append("  Corrupt Scanner Data  ");
                        m_Sb.Append(System.DateTime.Now.ToString());
                        m_bDirty = true;
                        File.Delete(e.FullPath);
                        return;
                    }
                    catch (IOException)
                    {
                        // After the message box the delete is tried once more; if that fails too,
                        // the exception goes to the outer catch.
                        MessageBox.Show("Bad xml");
                        File.Delete(File_Path);
                        return;
                    }
                    }
                }
                catch (Exception)
                {
                    // After a failed open or delete, one more delete is tried 150 ms later. An
                    // IOException then is only logged and the file stays; other exceptions leave
                    // the handler.
                    Thread.Sleep(150);
                    try
                    {
                        File.Delete(File_Path);
                    }
                    catch (IOException a)
                    {
                        CreateLogFiles testlog = new CreateLogFiles();
                        testlog.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call on_create()\r\n==>Event: Trying to run on_create()\r\n==>Application Error Message: " + a);
                    }
                }
            }
            

        }
        #endregion
        #endregion
    }
}
