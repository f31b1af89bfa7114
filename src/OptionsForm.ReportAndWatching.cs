/*
 * Builds the scanner inventory report and controls watching of the scanner job folder. The report
 * is made by copying dataGridView1 into a new Excel workbook, adding a clustered column chart on
 * its own sheet, and saving it under a name the user confirms in a save dialog. That suggested
 * name comes from two combo boxes, each mapping to a timestamp pattern, blank, or the custom job
 * name. The preview label and user settings are refreshed whenever either combo, the job name or
 * the scan mode changes. A start/stop button toggles a FileSystemWatcher over the folder for XML
 * files, and its delete handler stages a message in the shared m_Sb buffer guarded by m_bDirty.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Deployment.Application;

using IWshRuntimeLibrary;
using File = System.IO.File;
using System.Runtime.InteropServices;

namespace DocListUploader
{
    public partial class OptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the whole report on whatever thread calls it (the button handler calls it on the UI
        /// thread): check Excel is registered, open the wait dialog, fill cells, close the wait
        /// dialog, ask for a path, then chart, save, release COM objects and open the file.
        /// </summary>
        public void Call_Excel_Threaded()
        {
            // GetTypeFromProgID returns null instead of throwing when the ProgID is not
            // registered, so a null here is treated as Excel not being installed and the method
            // stops before any COM object is created.
            Type officeType = Type.GetTypeFromProgID("Excel.Application");
            if (officeType == null)
            {
                CreateLogFiles Err = new CreateLogFiles();
                Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call Call_Excel_Threaded()" + "\r\n" + "==>Event: Trying to run Call_Excel_Threaded() hit System.Runtime.InteropServices.COMException" + "\r\n" + "==>Application Error Message: Excel not installed");
            MessageBox.Show(LocRM.GetString("strMessage_No_Excel_1_4") + "\n\r" + "\n\r" + LocRM.GetString("strMessage_No_Excel_2_4") +  "\n\r" + "\n\r" + LocRM.GetString("strMessage_No_Excel_3_4"), LocRM.GetString("strMessage_No_Excel_4_4"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return; 
            }

            // Opens the please-wait dialog; it is told to close only after the cells are filled,
            // just before the save dialog appears.
            Call_Scan_Wait_Thread();


            string dlgSavePath = System.Windows.Forms.Application.StartupPath;

            Excel.Application xlApp;
            Excel.Workbook xlWorkBook;
            Excel.Worksheet xlWorkSheet;
            // Missing.Value fills the optional COM parameters that the interop signatures require
            // by position.
            object misValue = System.Reflection.Missing.Value;


            // Starts an Excel instance through COM and adds one workbook; get_Item(1) is its first
            // sheet because Excel collections are 1-based.
            xlApp = new Excel.ApplicationClass();
            xlWorkBook = xlApp.Workbooks.Add(misValue);
            xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets.get_Item(1);


            // i is declared outside the loops so that its final value can be turned into RowCount
            // after the loops end.
            int i = 0;
            int j = 0;
            int RowCount = 0;

            try
            {
                // Grid data starts at worksheet row 2, column 1, because Excel cells are 1-based
                // and row 1 holds headers; grid column 0, row 0 lands in A2.
                for (i = 0; i <= dataGridView1.RowCount - 1; i++)
                {
                    for (j = 0; j <= dataGridView1.ColumnCount - 1; j++)
                    {
                        // The grid indexer takes the column first and then the row, which is why j
                        // comes before i.
                        using (DataGridViewCell xCell = dataGridView1[j, i])
                        {
                        xlWorkSheet.Cells[i + 2, j + 1] = xCell.Value;

                        // Headers A to V cover 22 grid columns and are written only inside the
                        // loop, so an empty grid leaves row 1 blank.
                        xlWorkSheet.Cells[1, "A"] = "Serial Number";
                        xlWorkSheet.Cells[1, "B"] = "Scanner Location";
                        xlWorkSheet.Cells[1, "C"] = "Model Name";
                        xlWorkSheet.Cells[1, "D"] = "Driver Ver";
                        xlWorkSheet.Cells[1, "E"] = "Firmware Ver";
                        xlWorkSheet.Cells[1, "F"] = "Last Sync Date";
                        xlWorkSheet.Cells[1, "G"] = "Total Scan Count";
                        xlWorkSheet.Cells[1, "H"] = "LED Backlight";
                        xlWorkSheet.Cells[1, "I"] = "Jams in Pickup Section - P001";
                        xlWorkSheet.Cells[1, "J"] = "Jams in Reg Section - P002/006/007";
                        xlWorkSheet.Cells[1, "K"] = "Jams in Eject Section - P004";
                        xlWorkSheet.Cells[1, "L"] = "Parts Replaced by User - Unit1";
                        xlWorkSheet.Cells[1, "M"] = "Parts Replaced Pickup Solenoid - Unit2";
                        xlWorkSheet.Cells[1, "N"] = "Parts Replaced Rollers - Unit3";
                        xlWorkSheet.Cells[1, "O"] = "Hardware Error P00n";
                        xlWorkSheet.Cells[1, "P"] = "Hardware Error Desc";
                        xlWorkSheet.Cells[1, "Q"] = "Last Driver Code";
                        xlWorkSheet.Cells[1, "R"] = "Last Driver Code Desc";
                        xlWorkSheet.Cells[1, "S"] = "Date/Time of Last Driver Code";
                        xlWorkSheet.Cells[1, "T"] = "Date/Time of Last Status Check";
                        xlWorkSheet.Cells[1, "U"] = "Scanner Connect-Boolean";
                        xlWorkSheet.Cells[1, "V"] = "Number of Double Feeds";
                        }

                    }
                }

                // The loop exits with i equal to the grid's row count, so 3 grid rows give i = 3
                // and RowCount = 4, the last worksheet row used (header plus three data rows).
                RowCount = i + 1;

            }
            catch (COMException ex1)
            {
                // A COM failure while filling cells is handled like a missing Excel: it is logged,
                // the wait dialog closes, Excel is quit and released, the same message is shown,
                // and the method returns before the save dialog.
                CreateLogFiles Err = new CreateLogFiles();
                Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call Call_Excel_Threaded()" + "\r\n" + "==>Event: Trying to run Call_Excel_Threaded() hit System.Runtime.InteropServices.COMException" + "\r\n" + "==>Application Error Message: " + ex1);
                _pleaseScanWaitDlg.ShouldCloseNow = true;
                xlWorkBook.Close(false, misValue, misValue);
                xlApp.Quit();
                releaseObject(xlWorkSheet);
                releaseObject(xlWorkBook);
                releaseObject(xlApp);
                MessageBox.Show(LocRM.GetString("strMessage_No_Excel_1_4") + "\n\r" + "\n\r" + LocRM.GetString("strMessage_No_Excel_2_4") + "\n\r" + "\n\r" + LocRM.GetString("strMessage_No_Excel_3_4"), LocRM.GetString("strMessage_No_Excel_4_4"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return; 
            }
            catch (Exception ex3)
            {
                // Any other failure is logged, and the method carries on to the save step with the
                // cells written so far and RowCount still 0.
                CreateLogFiles Err = new CreateLogFiles();
                Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call Call_Excel_Threaded()" + "\r\n" + "==>Event: Trying to run Call_Excel_Threaded()" + "\r\n" + "==>Application Error Message: " + ex3);
            }          

            // Start Graph
            string xlPath;
            string strCount;
            Excel.Range chartRange;
            Excel.ChartObjects xlCharts;
            Excel.ChartObject myChart;
            Excel.Chart chartPage;

            System.DateTime reportDate = System.DateTime.Now;
            string dlgSaveFileNameTime = reportDate.ToString("yyyyMMddHHmmss");
            dlgSaveFile.Filter = "Excel 2007-2010 (*.xlsx)|*.xlsx|Excel 2003 (*.xls)|*.xls";
            dlgSaveFile.Title = "Save Excel File as";
            // The suggested name joins the two parts last computed by
            // Update_First_Second_File_Names. Any date in it is from that last update, not from
            // the moment of export.
            dlgSaveFile.FileName = cust_file_name_first + cust_file_name_second;

            dlgSaveFile.InitialDirectory = report_path_txt.Text;

            // Close the Please wait dialog
            _pleaseScanWaitDlg.ShouldCloseNow = true;
            // Bring the options window to the Top after Scan2Maintenance please wait window closes
            this.BringToFront();


            // strCount is the last row number placed into the chart range addresses below.
            strCount = Convert.ToString(RowCount);

            // The chart and saving run only when the user confirms the dialog; either way Excel
            // is quit and its objects are released.
            if (dlgSaveFile.ShowDialog() == DialogResult.OK)
            {
                xlPath = dlgSaveFile.FileName;

                System.DateTime myTime = System.DateTime.Now;
                // Day-first, 24-hour timestamp used only in the chart's title text.
                string myTimeString = myTime.ToString("dd/MM/yyyy - HH:mm");

                xlCharts = (Excel.ChartObjects)xlWorkSheet.ChartObjects(Type.Missing);
                // ChartObjects.Add takes left, top, width and height in points, so the chart sits
                // 10 in and 200 down and measures 300 by 250.
                myChart = xlCharts.Add(10, 200, 300, 250);
                chartPage = myChart.Chart;

                // The range covers A–C (serial, location, model), G (total scan count), I–N (jams
                // and replaced parts) and V (double feeds). With RowCount 4 each block ends at row
                // 4. The text names the sheet as Sheet1, so it has to be resolved before the sheet
                // is renamed further down.
                chartRange = xlWorkSheet.get_Range("='Sheet1'!$A$1:$C$" + strCount + ",'Sheet1'!$G$1:$G$" + strCount + ",'Sheet1'!$I$1:$N$" + strCount + ",'Sheet1'!$V$1:$V$" + strCount, Type.Missing);
                chartPage.SetSourceData(chartRange, misValue);
                // Plotting by columns makes each selected worksheet column a series.
                chartPage.PlotBy = Excel.XlRowCol.xlColumns;
                chartPage.ApplyLayout(5, chartPage.ChartType);
                chartPage.ChartArea.Font.Name = "Cambria";
                chartPage.ChartArea.Font.Size = 7;

                object extraTitle = Type.Missing;
                object chartFormat = 5;
                object categoryLabels = 1;
                object seriesLabels = 1;
                bool hasLegend = true;
                object chartTitle = "Scanner Inventory Data - " + myTimeString;
                object categoryTitle = "Scanner Parameters";
                object valueTitle = "Number of Occurances";

                // By position, ChartWizard takes source, gallery, format, plot-by, category label
                // count, series label count, legend, then the chart, category axis, value axis and
                // extra titles.
                chartPage.ChartWizard(chartRange, Excel.XlChartType.xlColumnClustered, chartFormat, Excel.XlRowCol.xlColumns, categoryLabels, seriesLabels, hasLegend, chartTitle, categoryTitle, valueTitle, extraTitle);
                // Moves the chart off the data sheet onto a separate chart sheet with this name.
                chartPage.Location(Excel.XlChartLocation.xlLocationAsNewSheet, "CHART-Scanner Inventory");
                xlWorkSheet.Name = "DATA-Scanner Inventory";
                // END Graph

                // The Excel 2003 filter saves in its own format, the other as a workbook.
                xlWorkBook.SaveAs(xlPath, dlgSaveFile.FilterIndex == 2 ? Excel.XlFileFormat.xlExcel8 : Excel.XlFileFormat.xlOpenXMLWorkbook, misValue, misValue, misValue, misValue,
                    Excel.XlSaveAsAccessMode.xlExclusive, misValue, misValue, misValue, misValue, misValue);
                // Closing with true saves changes again to the path just used, and then the Excel
                // instance is quit.
                xlWorkBook.Close(true, misValue, misValue);
                xlApp.Quit();

                // Releases run child first (sheet, then workbook, then application), after Quit
                // has been called.
                releaseObject(xlWorkSheet);
                releaseObject(xlWorkBook);
                releaseObject(xlApp);

                // Starting a process with a file path opens the saved workbook in the program
                // associated with its extension.
                Process.Start(xlPath);
            }
            else
            {
                // Cancelled: the workbook is closed unsaved and Excel is quit and released.
                xlWorkBook.Close(false, misValue, misValue);
                xlApp.Quit();
                releaseObject(xlWorkSheet);
                releaseObject(xlWorkBook);
                releaseObject(xlApp);
            }

        }

        /// <summary>
        /// Reads the first combo's selected item; Update_First_Second_File_Names queues this on the
        /// control's thread with BeginInvoke.
        /// </summary>
        public void InvokeMethod()
        {
            var temp = Custom_File_Name_First_ComboBox.SelectedItem;
        }

        /// <summary>
        /// Same as InvokeMethod, for the second combo.
        /// </summary>
        public void InvokeMethod2()
        {
            var temp = Custom_File_Name_Second_ComboBox.SelectedItem;
        }

        /// <summary>
        /// Turns the two combo selections into cust_file_name_first and cust_file_name_second,
        /// toggles the job name box, reloads image_ext from the saved scan mode and writes the
        /// preview label; every event handler below calls it.
        /// </summary>
        public void Update_First_Second_File_Names()
        {

            // Each pattern ends in an underscore so the two parts join cleanly, e.g. an
            // eight-digit date, an underscore, a second date, an underscore, then the extension.
            // The YYMMDD item yields a four-digit year through yyyyMMdd.
            string ddmmyy = System.DateTime.Now.ToString("ddMMyyyy_");
            string mmddyy = System.DateTime.Now.ToString("MMddyyyy_");
            string yymmdd = System.DateTime.Now.ToString("yyyyMMdd_");
            string yyyymmddhhmmss = System.DateTime.Now.ToString("yyyyMMddHHmmss_");

            string dd_mm_yy = System.DateTime.Now.ToString("dd-MM-yyyy_");
            string mm_dd_yy = System.DateTime.Now.ToString("MM-dd-yyyy_");
            string yy_mm_dd = System.DateTime.Now.ToString("yyyy-MM-dd_");
            string yy_mm_dd_hh_mm_ss = System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss_");

            string blank = "";

            // BeginInvoke queues InvokeMethod on the combo's thread and returns at once without
            // waiting for it.
            Custom_File_Name_First_ComboBox.BeginInvoke(new InvokeDelegate(InvokeMethod));
            // SelectedItem is typed object, so the == tests below compare references. An item
            // matches only when it is the same string instance as these literals, and identical
            // literals in one assembly are interned to a single instance.
            object ddmmyy_ = "DDMMYY";
            object mmddyy_ = "MMDDYY";
            object yymmdd_ = "YYMMDD";
            object yyyymmddhhmmss_ = "yyyyMMddHHmmss";
            object dd_mm_yy_ = "DD-MM-YY";
            object mm_dd_yy_ = "MM-DD-YY";
            object yy_mm_dd_ = "YY-MM-DD";
            object yy_mm_dd_hh_mm_ss_ = "yyyy-MM-dd-HH-mm-ss";
            object blank_ = "BLANK";
            object cust_job_name = "Custom_Job_Name";

            Custom_File_Name_Second_ComboBox.BeginInvoke(new InvokeDelegate(InvokeMethod2));
            object ddmmyy1 = "DDMMYY";
            object mmddyy1 = "MMDDYY";
            object yymmdd1 = "YYMMDD";
            object yyyymmddhhmmss1 = "yyyyMMddHHmmss";
            object dd_mm_yy1 = "DD-MM-YY";
            object mm_dd_yy1 = "MM-DD-YY";
            object yy_mm_dd1 = "YY-MM-DD";
            object yy_mm_dd_hh_mm_ss1 = "yyyy-MM-dd-HH-mm-ss";
            object blank_1 = "BLANK";
            object cust_job_name_1 = "Custom_Job_Name";

            // The tests are independent ifs; if no item matches, cust_file_name_first keeps
            // whatever value it had before.
            if (Custom_File_Name_First_ComboBox.SelectedItem == ddmmyy_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = ddmmyy;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == mmddyy_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = mmddyy;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == yymmdd_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = yymmdd;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == yyyymmddhhmmss_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = yyyymmddhhmmss;
            }

            if (Custom_File_Name_First_ComboBox.SelectedItem == dd_mm_yy_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = dd_mm_yy;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == mm_dd_yy_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = mm_dd_yy;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == yy_mm_dd_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = yy_mm_dd;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == yy_mm_dd_hh_mm_ss_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = yy_mm_dd_hh_mm_ss;
            }
            if (Custom_File_Name_First_ComboBox.SelectedItem == blank_)
            {
                cust_job_name_txt.Visible = false;
                cust_file_name_first = blank;
            }

            // Choosing the custom job name shows the text box and uses its current text, so an
            // empty box gives an empty first part.
            if (Custom_File_Name_First_ComboBox.SelectedItem == cust_job_name)
            {
                cust_job_name_txt.Visible = true;
                Custom_Job_Name = cust_job_name_txt.Text;
                cust_file_name_first = Custom_Job_Name;
            }


            // This is for the Custom_File_Name_Second_ComboBox.  
            if (Custom_File_Name_Second_ComboBox.SelectedItem == ddmmyy1)
            {
                cust_file_name_second = ddmmyy;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == mmddyy1)
            {
                cust_file_name_second = mmddyy;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == yymmdd1)
            {
                cust_file_name_second = yymmdd;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == yyyymmddhhmmss1)
            {
                cust_file_name_second = yyyymmddhhmmss;
            }

            if (Custom_File_Name_Second_ComboBox.SelectedItem == dd_mm_yy1)
            {
                cust_file_name_second = dd_mm_yy;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == mm_dd_yy1)
            {
                cust_file_name_second = mm_dd_yy;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == yy_mm_dd1)
            {
                cust_file_name_second = yy_mm_dd;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == yy_mm_dd_hh_mm_ss1)
            {
                cust_file_name_second = yy_mm_dd_hh_mm_ss;
            }
            if (Custom_File_Name_Second_ComboBox.SelectedItem == blank_1)
            {
                cust_file_name_second = blank;
            }

            // Only this branch touches the job name box for the second combo, and it only shows
            // it; hiding happens solely in the first combo's branches.
            if (Custom_File_Name_Second_ComboBox.SelectedItem == cust_job_name_1)
            {
                cust_job_name_txt.Visible = true;
                Custom_Job_Name = cust_job_name_txt.Text;
                cust_file_name_second = Custom_Job_Name;
            }

            // This code sets the file extension after the file name
            image_ext = Properties.Settings.Default.GD_Scan_Mode;


            // Make sure the label with the file name preview updates with the correct combo box values
            label_file_name.Text = "Excel Report File Name: " + cust_file_name_first + cust_file_name_second + image_ext;
        }


        
        /// <summary>
        /// The combo text is written to the settings before Update_First_Second_File_Names runs,
        /// because that method reads the extension back from GD_Scan_Mode; in the other order the
        /// preview would show the old extension.
        /// </summary>
        private void GD_Scan_Mode_ComboxBox_sel_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {


            Properties.Settings.Default.GD_Scan_Mode = GD_Scan_Mode_ComboxBox.Text;
            Properties.Settings.Default.Save();


            image_ext = Properties.Settings.Default.GD_Scan_Mode;

            Update_First_Second_File_Names();

            // Make sure the label with the file name preview updates with the correct combo box values
            label_file_name.Text = "Excel Report File Name: " + cust_file_name_first + cust_file_name_second + image_ext;
            // Refresh forces the label to repaint immediately instead of waiting for the next
            // paint cycle.
            label_file_name.Refresh();

        }

        /// <summary>
        /// image_ext set here is replaced inside Update_First_Second_File_Names by the saved
        /// GD_Scan_Mode value, and the First_File_N setting is stored afterwards.
        /// </summary>
        private void Custom_File_Name_First_ComboBox_sel_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // This code sets the file extension after the file name
            image_ext = GD_Scan_Mode_ComboxBox.Text;

            // Using the var available to this thread's class, and not referencing the object itself
            Update_First_Second_File_Names();

            // Set the user setting
            Properties.Settings.Default.First_File_N = Custom_File_Name_First_ComboBox.Text;
            // Save the user setting above
            Properties.Settings.Default.Save();

            // Make sure the label with the file name preview updates with the correct combo box values
            label_file_name.Text = "Excel Report File Name: " + cust_file_name_first + cust_file_name_second + image_ext;
        }


        /// <summary>
        /// Same sequence as the first combo handler, storing the selection in Second_File_N.
        /// </summary>
        private void Custom_File_Name_Second_ComboBox_sel_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // This code sets the file extension after the file name
            image_ext = GD_Scan_Mode_ComboxBox.Text;

            // Using the var available to this thread's class, and not referencing the object itself
            Update_First_Second_File_Names();

            // Set the user setting
            Properties.Settings.Default.Second_File_N = Custom_File_Name_Second_ComboBox.Text;
            // Save the user setting above
            Properties.Settings.Default.Save();

            // Make sure the label with the file name preview updates with the correct combo box values
            label_file_name.Text = "Excel Report File Name: " + cust_file_name_first + cust_file_name_second + image_ext;
        }

       

        /// <summary>
        /// The new job name reaches the file name only when one of the combos is set to
        /// Custom_Job_Name; the text is stored in the cust_job_name setting either way.
        /// </summary>
        private void cust_job_name_txt_SelectedIndexChanged(object sender, EventArgs e)
        {

            // This code sets the file extension after the file name
            image_ext = GD_Scan_Mode_ComboxBox.Text;
            // Using the var available to this thread's class, and not referencing the object itself
            Update_First_Second_File_Names();

            // Set the user setting
            Properties.Settings.Default.cust_job_name = cust_job_name_txt.Text;
            // Save the user setting above
            Properties.Settings.Default.Save();

            // Make sure the label with the file name preview updates with the correct combo box values
            label_file_name.Text = "Excel Report File Name: " + cust_file_name_first + cust_file_name_second + image_ext;
        }

        private void btn_Write_XLS_Click(object sender, EventArgs e)
        {
            Call_Excel_Threaded();
        }

        /// <summary>
        /// ReleaseComObject decrements the runtime callable wrapper's reference count on the Excel
        /// object. The finally block forces a garbage collection after every call, whether or not
        /// the release succeeded; failures are shown and logged instead of rethrown.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occured while releasing object " + ex.ToString());
                CreateLogFiles Err = new CreateLogFiles();
                Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call releaseObject(object obj)" + "\r\n" + "==>Event: Trying to run releaseObject(object obj)" + "\r\n" + "==>Application Error Message: " + ex);
            }
            finally
            {
                System.GC.Collect();
            }
        }

        private void btn_eMain_Start_Sync_Click(object sender, EventArgs e)
        {
            eMain_Start_Sync_();
        }

        /// <summary>
        /// Toggles watching: the first press starts a watcher on the job folder, the next stops and
        /// disposes it, and the buttons, status text and m_bIsWatching flag follow each state.
        /// </summary>
        private void eMain_Start_Sync_()
        {

            string filter = @"*.xml";

            // Stopping disposes the watcher, so each start builds a fresh instance and the
            // handlers attached to the old one go with it.
            if (m_bIsWatching)
            {
                m_bIsWatching = false;
                m_Watcher.EnableRaisingEvents = false;
                m_Watcher.Dispose();
                btn_eMain_Start_Sync.BackColor = Color.LightGreen;
                btn_eMain_Start_Sync.Text = LocRM.GetString("strMessage_Watching_btn_False");
                btn_sMain_Scan_Path.Enabled = true;
                UploaderStatus.Text = LocRM.GetString("strMessage_Watch_Status_False");
                return;
            }
            else
            {
                lstNotification.Items.Clear();
                btn_sMain_Scan_Path.Enabled = false;
                m_bIsWatching = true;
                btn_eMain_Start_Sync.BackColor = Color.Red;
                btn_eMain_Start_Sync.Text = LocRM.GetString("strMessage_Watching_btn_True");
                UploaderStatus.Text = LocRM.GetString("strMessage_Watch_Status_True");
            }

            m_Watcher = new FileSystemWatcher();
            // 64 KB event buffer; if bursts of changes overflow it, the watcher raises its Error
            // event, which goes to OnError.
            m_Watcher.InternalBufferSize = 65536;
            m_Watcher.Filter = filter;

            // If scanner path is not valid, show an error

            if (!Directory.Exists(txt_scan_xml_path.Text))
            {
                // A missing folder is reported and hot_queue_notexists is called, and execution
                // then continues to the path assignment.
                MessageBox.Show(LocRM.GetString("strMessage_Lost_Connection_1_3") + "\r\n\r\n" + LocRM.GetString("strMessage_Lost_Connection_2_3"), LocRM.GetString("strMessage_Lost_Connection_3_3"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                hot_queue_notexists();
            }

            try
            {
                // The folder text becomes the watched path as it is: Mono's watcher can't follow
                // a path with a trailing backslash. An empty text throws here.
                m_Watcher.Path = txt_scan_xml_path.Text;

                // FileName and DirectoryName produce Created and Deleted events, while LastWrite
                // and LastAccess produce Changed events, so Onresubmit can also fire when a file
                // is only read.
                m_Watcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);
                // No SynchronizingObject is set, so these handlers run on thread-pool threads
                // rather than the UI thread.
                m_Watcher.Changed += new FileSystemEventHandler(Onresubmit);
                m_Watcher.Created += new FileSystemEventHandler(NEWOnCreated);
                m_Watcher.Deleted += new FileSystemEventHandler(OnDelete);
                m_Watcher.Error += new ErrorEventHandler(OnError);
                m_Watcher.EnableRaisingEvents = true;
            }
            catch (FileNotFoundException ex1)
            {
                // Each message part is looked up explicitly in the current UI culture.
                MessageBox.Show(LocRM.GetString("strMessage_Folder_Access_1_4", new CultureInfo(CultureInfo.CurrentUICulture.Name)) + m_Watcher.Path + "\r\n\r\n" + LocRM.GetString("strMessage_Folder_Access_2_4", new CultureInfo(CultureInfo.CurrentUICulture.Name)) + m_Watcher.Path + "\r\n\r\n" + LocRM.GetString("strMessage_Folder_Access_3_4", new CultureInfo(CultureInfo.CurrentUICulture.Name)), LocRM.GetString("strMessage_Folder_Access_4_4", new CultureInfo(CultureInfo.CurrentUICulture.Name)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CreateLogFiles Err = new CreateLogFiles();
                Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call eMain_Start_Sync_()" + "\r\n" + "==>Event: Trying to run eMain_Start_Sync_()" + "\r\n" + "==>Application Error Message: " + ex1);
                // Back to the stopped state, as watching did not start.
                eMain_Start_Sync_();
            }
            catch (ArgumentException ex2)
            {
                MessageBox.Show(LocRM.GetString("strMessage_Lost_Connection_1_3") + "\r\n\r\n" + LocRM.GetString("strMessage_Lost_Connection_2_3"), LocRM.GetString("strMessage_Lost_Connection_3_3"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CreateLogFiles Err = new CreateLogFiles();
                Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call eMain_Start_Sync_()" + "\r\n" + "==>Event: Trying to run eMain_Start_Sync_()" + "\r\n" + "==>Application Error Message: " + "Lost connection with Scanner Job Folder." + ex2);
                hot_queue_notexists();
                eMain_Start_Sync_();
            }
        }

        private void hot_queue_notexists()
        {
            if (txt_scan_xml_path.Text != "")
                Directory.CreateDirectory(txt_scan_xml_path.Text);
        }

        private void Onresubmit(object source, FileSystemEventArgs e)
        {
            resubmit_xml();
        }

        /// <summary>
        /// Static, so it cannot touch form state; it only logs the watcher error, including
        /// overflows of the buffer set above.
        /// </summary>
        private static void OnError(object source, ErrorEventArgs e)
        {

            CreateLogFiles Err = new CreateLogFiles();
            Err.ErrorLog(System.Windows.Forms.Application.StartupPath + "\\Logs\\", "==>Action: Trying to call eMain_Start_Sync_()" + "\r\n" + "==>Event: Trying to run eMain_Start_Sync_()" + "\r\n" + "==>Application Error Message: " + "The FileSystemWatcher has detected an error" + e);
        }

        /// <summary>
        /// Moves every top-level file in the job folder into a temp subfolder and then deletes that
        /// subfolder, so those files end up removed; subfolders other than temp are left alone.
        /// </summary>
        private void resubmit_xml()
        {
            string dir = txt_scan_xml_path.Text;
            // These listings run outside the try, so a missing or unreadable folder throws to the
            // caller.
            string[] dirs = Directory.GetDirectories(dir);
            string[] files = Directory.GetFiles(dir);
            try
            {
                // Also true when only subfolders exist; temp is then created and deleted with
                // nothing moved.
                if (dirs.Length > 0 || files.Length > 0)
                {
                    Directory.CreateDirectory(txt_scan_xml_path.Text + "\\temp");

                    string sourceD = dir;
                    string destD = "temp";

                    // The folder is listed again after temp is created; temp is a directory, so it
                    // is not in this file list.
                    string[] xfiles = Directory.GetFiles(dir);

                    for (int i = 0; i < xfiles.Length; i++)
                    {
                        // Overwrite is true, so a same-named file already in temp is replaced, and
                        // each original is deleted only after its copy succeeds.
                        File.Copy(xfiles[i], sourceD + "\\" + destD + "\\" + Path.GetFileName(xfiles[i]), true);
                        File.Delete(xfiles[i]);
                    }

                    Directory.Delete(dir + "\\temp", true);
                }

            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception)
            {
                // An IOException ends the method silently; any other failure waits 50 ms and
                // returns without retrying.
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Writes each notification line to a text file chosen through the same save dialog used
        /// for the report.
        /// </summary>
        private void btnLog_Click(object sender, EventArgs e)
        {
            DialogResult result = dlgSaveFile.ShowDialog();
            // Comparing the enum's name text is equivalent to testing for DialogResult.OK.
            if (result.ToString() == "OK")
            {
                FileInfo NewFile = new FileInfo(dlgSaveFile.FileName);
                StreamWriter sw = NewFile.CreateText();

                // Declaring the loop variable as string casts every item, so a non-string entry
                // throws InvalidCastException.
                foreach (string item in lstNotification.Items)
                {
                    sw.WriteLine(item);
                }

                sw.Close();
            }
        }

        /// <summary>
        /// Runs on a watcher thread for each deleted XML file. While m_bDirty is true, later
        /// deletions are ignored, so m_Sb keeps the first pending message until the flag is
        /// cleared.
        /// </summary>
        private void OnDelete(System.Object source, FileSystemEventArgs e)
        {
            if (!m_bDirty)
            {
                // The buffer is emptied first so it holds exactly one message: path, an "Updating
                // Inventory" note and the local time.
                m_Sb.Remove(0, m_Sb.Length);
                m_Sb.Append(e.FullPath);
                m_Sb.Append(" ");
                m_Sb.Append("    Updating Inventory");
                m_Sb.Append("    ");
                m_Sb.Append(System.DateTime.Now.ToString());
                m_bDirty = true;
            }
        }

    }
}
