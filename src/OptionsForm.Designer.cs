using System.IO;
using System.Text;
using System.Threading;
using System.Resources;

namespace DocListUploader
{
    public partial class OptionsForm : System.Windows.Forms.Form
    {
        private ResourceManager LocRM = new ResourceManager("DocListUploader.WinFormStrings", typeof(OptionsForm).Assembly);

        private StringBuilder m_Sb = new StringBuilder();
        private bool m_bDirty;
        private bool m_bIsWatching;
        private FileSystemWatcher m_Watcher;
        private bool Email_Alert = global::DocListUploader.Properties.Settings.Default.rem_alert_email;
        private bool SysTray_Alert = global::DocListUploader.Properties.Settings.Default.rem_alert_systray;
        private string send_alerts_email;
        private bool ShouldCloseNow;
        private string cust_file_name_first;
        private string cust_file_name_second;
        private string Custom_Job_Name;
        private string image_ext;
        private Thread Scan_Wait_Thread;
        private PleaseWaitDlg _pleaseScanWaitDlg;
        private const int CP_NOCLOSE_BUTTON = 0x200;
        private const int BALLOON_TIMER = 10000;
        public delegate void InvokeDelegate();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btn_Get_SCN_SQL;
        private System.Windows.Forms.Button btn_Write_XLS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox report_path_txt;
        private System.Windows.Forms.ComboBox GD_Scan_Mode_ComboxBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox Custom_File_Name_First_ComboBox;
        private System.Windows.Forms.ComboBox Custom_File_Name_Second_ComboBox;
        private System.Windows.Forms.TextBox cust_job_name_txt;
        private System.Windows.Forms.Label label_file_name;
        private System.Windows.Forms.SaveFileDialog dlgSaveFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_scan_xml_path;
        private System.Windows.Forms.Button btn_sMain_Scan_Path;
        private System.Windows.Forms.Button btn_eMain_Start_Sync;
        private System.Windows.Forms.Label UploaderStatus;
        private System.Windows.Forms.ListBox lstNotification;
        private System.Windows.Forms.Button btnLog;
        private System.Windows.Forms.Timer tmrEditNotify;
        private System.Windows.Forms.CheckBox chk_Scan_Error_Email;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox send_report_email_txt;
        private System.Windows.Forms.CheckBox chk_Scan_Error_Taskbar;
        private System.Windows.Forms.NotifyIcon AlertNotifyIcon;
        private System.Windows.Forms.CheckBox checkBox_install_drv;
        private System.Windows.Forms.DateTimePicker datePicker_Drv;
        private System.Windows.Forms.DateTimePicker timePicker_Drv;
        private System.Windows.Forms.TextBox txt_drv_msi_prefix;
        private System.Windows.Forms.TextBox txt_drv_msi_suffix;
        private System.Windows.Forms.Label label_drv_msi_switches;
        private System.Windows.Forms.Label label_Drv_Path;
        private System.Windows.Forms.CheckBox checkBox_install_frm;
        private System.Windows.Forms.DateTimePicker datePicker_Frm;
        private System.Windows.Forms.DateTimePicker timePicker_Frm;
        private System.Windows.Forms.TextBox txt_frm_msi_prefix;
        private System.Windows.Forms.TextBox txt_frm_msi_suffix;
        private System.Windows.Forms.Label label_MSI_Frm_Switches;
        private System.Windows.Forms.Label label_Frm_Path;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker timePicker_Interval;
        private System.Windows.Forms.CheckBox chkRemPass;
        private System.Windows.Forms.CheckBox chkRemAutoStart;
        private System.Windows.Forms.CheckBox chkRemAutoMin;
        private System.Windows.Forms.Timer app_runtime_timer;

        public OptionsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btn_Get_SCN_SQL = new System.Windows.Forms.Button();
            this.btn_Write_XLS = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.report_path_txt = new System.Windows.Forms.TextBox();
            this.GD_Scan_Mode_ComboxBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Custom_File_Name_First_ComboBox = new System.Windows.Forms.ComboBox();
            this.Custom_File_Name_Second_ComboBox = new System.Windows.Forms.ComboBox();
            this.cust_job_name_txt = new System.Windows.Forms.TextBox();
            this.label_file_name = new System.Windows.Forms.Label();
            this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_scan_xml_path = new System.Windows.Forms.TextBox();
            this.btn_sMain_Scan_Path = new System.Windows.Forms.Button();
            this.btn_eMain_Start_Sync = new System.Windows.Forms.Button();
            this.UploaderStatus = new System.Windows.Forms.Label();
            this.lstNotification = new System.Windows.Forms.ListBox();
            this.btnLog = new System.Windows.Forms.Button();
            this.tmrEditNotify = new System.Windows.Forms.Timer(this.components);
            this.chk_Scan_Error_Email = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.send_report_email_txt = new System.Windows.Forms.TextBox();
            this.chk_Scan_Error_Taskbar = new System.Windows.Forms.CheckBox();
            this.AlertNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.checkBox_install_drv = new System.Windows.Forms.CheckBox();
            this.datePicker_Drv = new System.Windows.Forms.DateTimePicker();
            this.timePicker_Drv = new System.Windows.Forms.DateTimePicker();
            this.txt_drv_msi_prefix = new System.Windows.Forms.TextBox();
            this.txt_drv_msi_suffix = new System.Windows.Forms.TextBox();
            this.label_drv_msi_switches = new System.Windows.Forms.Label();
            this.label_Drv_Path = new System.Windows.Forms.Label();
            this.checkBox_install_frm = new System.Windows.Forms.CheckBox();
            this.datePicker_Frm = new System.Windows.Forms.DateTimePicker();
            this.timePicker_Frm = new System.Windows.Forms.DateTimePicker();
            this.txt_frm_msi_prefix = new System.Windows.Forms.TextBox();
            this.txt_frm_msi_suffix = new System.Windows.Forms.TextBox();
            this.label_MSI_Frm_Switches = new System.Windows.Forms.Label();
            this.label_Frm_Path = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.timePicker_Interval = new System.Windows.Forms.DateTimePicker();
            this.chkRemPass = new System.Windows.Forms.CheckBox();
            this.chkRemAutoStart = new System.Windows.Forms.CheckBox();
            this.chkRemAutoMin = new System.Windows.Forms.CheckBox();
            this.app_runtime_timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.ItemSize = new System.Drawing.Size(150, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ChangeTabColor);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView1);
            this.tabPage1.Controls.Add(this.btn_Get_SCN_SQL);
            this.tabPage1.Controls.Add(this.btn_Write_XLS);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.report_path_txt);
            this.tabPage1.Controls.Add(this.GD_Scan_Mode_ComboxBox);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.Custom_File_Name_First_ComboBox);
            this.tabPage1.Controls.Add(this.Custom_File_Name_Second_ComboBox);
            this.tabPage1.Controls.Add(this.cust_job_name_txt);
            this.tabPage1.Controls.Add(this.label_file_name);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Scanner Inventory";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Location = new System.Drawing.Point(6, 6);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(876, 440);
            this.dataGridView1.TabIndex = 0;
            // 
            // btn_Get_SCN_SQL
            // 
            this.btn_Get_SCN_SQL.Location = new System.Drawing.Point(6, 454);
            this.btn_Get_SCN_SQL.Name = "btn_Get_SCN_SQL";
            this.btn_Get_SCN_SQL.Size = new System.Drawing.Size(160, 28);
            this.btn_Get_SCN_SQL.TabIndex = 1;
            this.btn_Get_SCN_SQL.Text = "Get Scanners";
            this.btn_Get_SCN_SQL.Click += new System.EventHandler(this.btn_Get_SCN_SQL_Click);
            // 
            // btn_Write_XLS
            // 
            this.btn_Write_XLS.Location = new System.Drawing.Point(172, 454);
            this.btn_Write_XLS.Name = "btn_Write_XLS";
            this.btn_Write_XLS.Size = new System.Drawing.Size(160, 28);
            this.btn_Write_XLS.TabIndex = 2;
            this.btn_Write_XLS.Text = "Excel Report";
            this.btn_Write_XLS.Click += new System.EventHandler(this.btn_Write_XLS_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 495);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.Text = "Report folder:";
            // 
            // report_path_txt
            // 
            this.report_path_txt.Location = new System.Drawing.Point(130, 492);
            this.report_path_txt.Name = "report_path_txt";
            this.report_path_txt.Size = new System.Drawing.Size(500, 20);
            this.report_path_txt.TabIndex = 3;
            // 
            // GD_Scan_Mode_ComboxBox
            // 
            this.GD_Scan_Mode_ComboxBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GD_Scan_Mode_ComboxBox.Items.AddRange(new object[] {
            ".xlsx",
            ".xls"});
            this.GD_Scan_Mode_ComboxBox.Location = new System.Drawing.Point(640, 492);
            this.GD_Scan_Mode_ComboxBox.Name = "GD_Scan_Mode_ComboxBox";
            this.GD_Scan_Mode_ComboxBox.Size = new System.Drawing.Size(80, 21);
            this.GD_Scan_Mode_ComboxBox.TabIndex = 4;
            this.GD_Scan_Mode_ComboxBox.Text = global::DocListUploader.Properties.Settings.Default.GD_Scan_Mode;
            this.GD_Scan_Mode_ComboxBox.SelectedIndexChanged += new System.EventHandler(this.GD_Scan_Mode_ComboxBox_sel_comboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 525);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.Text = "Report file name:";
            // 
            // Custom_File_Name_First_ComboBox
            // 
            this.Custom_File_Name_First_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Custom_File_Name_First_ComboBox.Items.AddRange(new object[] {
            "DDMMYY",
            "MMDDYY",
            "YYMMDD",
            "yyyyMMddHHmmss",
            "DD-MM-YY",
            "MM-DD-YY",
            "YY-MM-DD",
            "yyyy-MM-dd-HH-mm-ss",
            "BLANK",
            "Custom_Job_Name"});
            this.Custom_File_Name_First_ComboBox.Location = new System.Drawing.Point(130, 522);
            this.Custom_File_Name_First_ComboBox.Name = "Custom_File_Name_First_ComboBox";
            this.Custom_File_Name_First_ComboBox.Size = new System.Drawing.Size(160, 21);
            this.Custom_File_Name_First_ComboBox.TabIndex = 5;
            this.Custom_File_Name_First_ComboBox.SelectedIndexChanged += new System.EventHandler(this.Custom_File_Name_First_ComboBox_sel_comboBox_SelectedIndexChanged);
            // 
            // Custom_File_Name_Second_ComboBox
            // 
            this.Custom_File_Name_Second_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Custom_File_Name_Second_ComboBox.Items.AddRange(new object[] {
            "DDMMYY",
            "MMDDYY",
            "YYMMDD",
            "yyyyMMddHHmmss",
            "DD-MM-YY",
            "MM-DD-YY",
            "YY-MM-DD",
            "yyyy-MM-dd-HH-mm-ss",
            "BLANK",
            "Custom_Job_Name"});
            this.Custom_File_Name_Second_ComboBox.Location = new System.Drawing.Point(296, 522);
            this.Custom_File_Name_Second_ComboBox.Name = "Custom_File_Name_Second_ComboBox";
            this.Custom_File_Name_Second_ComboBox.Size = new System.Drawing.Size(160, 21);
            this.Custom_File_Name_Second_ComboBox.TabIndex = 6;
            this.Custom_File_Name_Second_ComboBox.SelectedIndexChanged += new System.EventHandler(this.Custom_File_Name_Second_ComboBox_sel_comboBox_SelectedIndexChanged);
            // 
            // cust_job_name_txt
            // 
            this.cust_job_name_txt.Location = new System.Drawing.Point(462, 522);
            this.cust_job_name_txt.Name = "cust_job_name_txt";
            this.cust_job_name_txt.Size = new System.Drawing.Size(168, 20);
            this.cust_job_name_txt.TabIndex = 7;
            this.cust_job_name_txt.Text = global::DocListUploader.Properties.Settings.Default.cust_job_name;
            this.cust_job_name_txt.TextChanged += new System.EventHandler(this.cust_job_name_txt_SelectedIndexChanged);
            // 
            // label_file_name
            // 
            this.label_file_name.Location = new System.Drawing.Point(130, 550);
            this.label_file_name.Name = "label_file_name";
            this.label_file_name.Size = new System.Drawing.Size(750, 20);
            this.label_file_name.Text = "Excel Report File Name: ";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.txt_scan_xml_path);
            this.tabPage2.Controls.Add(this.btn_sMain_Scan_Path);
            this.tabPage2.Controls.Add(this.btn_eMain_Start_Sync);
            this.tabPage2.Controls.Add(this.UploaderStatus);
            this.tabPage2.Controls.Add(this.lstNotification);
            this.tabPage2.Controls.Add(this.btnLog);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Scan Jobs";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 20);
            this.label3.Text = "Scan job folder:";
            // 
            // txt_scan_xml_path
            // 
            this.txt_scan_xml_path.Location = new System.Drawing.Point(130, 9);
            this.txt_scan_xml_path.Name = "txt_scan_xml_path";
            this.txt_scan_xml_path.Size = new System.Drawing.Size(600, 20);
            this.txt_scan_xml_path.TabIndex = 0;
            this.txt_scan_xml_path.Text = global::DocListUploader.Properties.Settings.Default.scan_xml_path;
            // 
            // btn_sMain_Scan_Path
            // 
            this.btn_sMain_Scan_Path.Location = new System.Drawing.Point(740, 6);
            this.btn_sMain_Scan_Path.Name = "btn_sMain_Scan_Path";
            this.btn_sMain_Scan_Path.Size = new System.Drawing.Size(140, 26);
            this.btn_sMain_Scan_Path.TabIndex = 1;
            this.btn_sMain_Scan_Path.Text = "Scan Path";
            // 
            // btn_eMain_Start_Sync
            // 
            this.btn_eMain_Start_Sync.BackColor = System.Drawing.Color.LightGreen;
            this.btn_eMain_Start_Sync.Location = new System.Drawing.Point(6, 40);
            this.btn_eMain_Start_Sync.Name = "btn_eMain_Start_Sync";
            this.btn_eMain_Start_Sync.Size = new System.Drawing.Size(200, 30);
            this.btn_eMain_Start_Sync.TabIndex = 2;
            this.btn_eMain_Start_Sync.Text = LocRM.GetString("strMessage_Watching_btn_False");
            this.btn_eMain_Start_Sync.UseVisualStyleBackColor = false;
            this.btn_eMain_Start_Sync.Click += new System.EventHandler(this.btn_eMain_Start_Sync_Click);
            // 
            // UploaderStatus
            // 
            this.UploaderStatus.Location = new System.Drawing.Point(216, 47);
            this.UploaderStatus.Name = "UploaderStatus";
            this.UploaderStatus.Size = new System.Drawing.Size(664, 20);
            this.UploaderStatus.Text = LocRM.GetString("strMessage_Watch_Status_False");
            // 
            // lstNotification
            // 
            this.lstNotification.HorizontalScrollbar = true;
            this.lstNotification.Location = new System.Drawing.Point(6, 78);
            this.lstNotification.Name = "lstNotification";
            this.lstNotification.Size = new System.Drawing.Size(876, 440);
            this.lstNotification.TabIndex = 3;
            // 
            // btnLog
            // 
            this.btnLog.Location = new System.Drawing.Point(6, 528);
            this.btnLog.Name = "btnLog";
            this.btnLog.Size = new System.Drawing.Size(160, 28);
            this.btnLog.TabIndex = 4;
            this.btnLog.Text = "Save Log";
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // tmrEditNotify
            // 
            this.tmrEditNotify.Enabled = true;
            this.tmrEditNotify.Interval = 100;
            this.tmrEditNotify.Tick += new System.EventHandler(this.tmrEditNotify_Tick);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.chk_Scan_Error_Email);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.send_report_email_txt);
            this.tabPage3.Controls.Add(this.chk_Scan_Error_Taskbar);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Alerts";
            // 
            // chk_Scan_Error_Email
            // 
            this.chk_Scan_Error_Email.Checked = global::DocListUploader.Properties.Settings.Default.rem_alert_email;
            this.chk_Scan_Error_Email.Location = new System.Drawing.Point(12, 16);
            this.chk_Scan_Error_Email.Name = "chk_Scan_Error_Email";
            this.chk_Scan_Error_Email.Size = new System.Drawing.Size(500, 24);
            this.chk_Scan_Error_Email.TabIndex = 0;
            this.chk_Scan_Error_Email.Text = LocRM.GetString(this.chk_Scan_Error_Email.Checked ? "strMessage_Alert_Email_True" : "strMessage_Alert_Email_False");
            this.chk_Scan_Error_Email.CheckedChanged += new System.EventHandler(this.chk_Scan_Error_Email_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 20);
            this.label4.Text = "Alert e-mail address:";
            // 
            // send_report_email_txt
            // 
            this.send_report_email_txt.Enabled = !this.chk_Scan_Error_Email.Checked;
            this.send_report_email_txt.Location = new System.Drawing.Point(156, 49);
            this.send_report_email_txt.Name = "send_report_email_txt";
            this.send_report_email_txt.Size = new System.Drawing.Size(356, 20);
            this.send_report_email_txt.TabIndex = 1;
            this.send_report_email_txt.Text = global::DocListUploader.Properties.Settings.Default.alert_email_addr;
            this.send_report_email_txt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.send_report_email_txt_KeyPress);
            // 
            // chk_Scan_Error_Taskbar
            // 
            this.chk_Scan_Error_Taskbar.Checked = global::DocListUploader.Properties.Settings.Default.rem_alert_systray;
            this.chk_Scan_Error_Taskbar.Location = new System.Drawing.Point(12, 84);
            this.chk_Scan_Error_Taskbar.Name = "chk_Scan_Error_Taskbar";
            this.chk_Scan_Error_Taskbar.Size = new System.Drawing.Size(500, 24);
            this.chk_Scan_Error_Taskbar.TabIndex = 2;
            this.chk_Scan_Error_Taskbar.Text = this.chk_Scan_Error_Taskbar.Checked ? "Uncheck to stop Alerts to System Tray" : "Alert me from System Tray";
            this.chk_Scan_Error_Taskbar.CheckedChanged += new System.EventHandler(this.chk_Scan_Error_Taskbar_CheckedChanged);
            // 
            // AlertNotifyIcon
            // 
            this.AlertNotifyIcon.Text = "Scanner alerts";
            this.AlertNotifyIcon.Visible = global::DocListUploader.Properties.Settings.Default.rem_alert_systray;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.checkBox_install_drv);
            this.tabPage4.Controls.Add(this.datePicker_Drv);
            this.tabPage4.Controls.Add(this.timePicker_Drv);
            this.tabPage4.Controls.Add(this.txt_drv_msi_prefix);
            this.tabPage4.Controls.Add(this.txt_drv_msi_suffix);
            this.tabPage4.Controls.Add(this.label_drv_msi_switches);
            this.tabPage4.Controls.Add(this.label_Drv_Path);
            this.tabPage4.Controls.Add(this.checkBox_install_frm);
            this.tabPage4.Controls.Add(this.datePicker_Frm);
            this.tabPage4.Controls.Add(this.timePicker_Frm);
            this.tabPage4.Controls.Add(this.txt_frm_msi_prefix);
            this.tabPage4.Controls.Add(this.txt_frm_msi_suffix);
            this.tabPage4.Controls.Add(this.label_MSI_Frm_Switches);
            this.tabPage4.Controls.Add(this.label_Frm_Path);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Controls.Add(this.timePicker_Interval);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Driver / Firmware";
            // 
            // checkBox_install_drv
            // 
            this.checkBox_install_drv.Location = new System.Drawing.Point(12, 16);
            this.checkBox_install_drv.Name = "checkBox_install_drv";
            this.checkBox_install_drv.Size = new System.Drawing.Size(420, 24);
            this.checkBox_install_drv.TabIndex = 0;
            this.checkBox_install_drv.Text = LocRM.GetString("strMessage_Inst_Drv_False");
            this.checkBox_install_drv.CheckedChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // datePicker_Drv
            // 
            this.datePicker_Drv.Location = new System.Drawing.Point(12, 48);
            this.datePicker_Drv.Name = "datePicker_Drv";
            this.datePicker_Drv.Size = new System.Drawing.Size(200, 20);
            this.datePicker_Drv.TabIndex = 1;
            this.datePicker_Drv.ValueChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // timePicker_Drv
            // 
            this.timePicker_Drv.Location = new System.Drawing.Point(220, 48);
            this.timePicker_Drv.Name = "timePicker_Drv";
            this.timePicker_Drv.ShowUpDown = true;
            this.timePicker_Drv.Size = new System.Drawing.Size(120, 20);
            this.timePicker_Drv.TabIndex = 2;
            this.timePicker_Drv.ValueChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // txt_drv_msi_prefix
            // 
            this.txt_drv_msi_prefix.Location = new System.Drawing.Point(12, 78);
            this.txt_drv_msi_prefix.Name = "txt_drv_msi_prefix";
            this.txt_drv_msi_prefix.Size = new System.Drawing.Size(200, 20);
            this.txt_drv_msi_prefix.TabIndex = 3;
            this.txt_drv_msi_prefix.Text = global::DocListUploader.Properties.Settings.Default.drv_msi_prefix;
            this.txt_drv_msi_prefix.TextChanged += new System.EventHandler(this.txt_drv_msi_prefix_TextChanged);
            // 
            // txt_drv_msi_suffix
            // 
            this.txt_drv_msi_suffix.Location = new System.Drawing.Point(220, 78);
            this.txt_drv_msi_suffix.Name = "txt_drv_msi_suffix";
            this.txt_drv_msi_suffix.Size = new System.Drawing.Size(200, 20);
            this.txt_drv_msi_suffix.TabIndex = 4;
            this.txt_drv_msi_suffix.Text = global::DocListUploader.Properties.Settings.Default.drv_msi_suffix;
            this.txt_drv_msi_suffix.TextChanged += new System.EventHandler(this.txt_drv_msi_suffix_TextChanged);
            // 
            // label_drv_msi_switches
            // 
            this.label_drv_msi_switches.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_drv_msi_switches.ForeColor = System.Drawing.Color.Blue;
            this.label_drv_msi_switches.Location = new System.Drawing.Point(12, 104);
            this.label_drv_msi_switches.Name = "label_drv_msi_switches";
            this.label_drv_msi_switches.Size = new System.Drawing.Size(408, 20);
            this.label_drv_msi_switches.Text = "MSI switches (prefix, suffix)";
            this.label_drv_msi_switches.Click += new System.EventHandler(this.label_drv_msi_switches_Click);
            // 
            // label_Drv_Path
            // 
            this.label_Drv_Path.Location = new System.Drawing.Point(12, 130);
            this.label_Drv_Path.Name = "label_Drv_Path";
            this.label_Drv_Path.Size = new System.Drawing.Size(420, 40);
            this.label_Drv_Path.Text = LocRM.GetString("strMessage_Download_Drv");
            // 
            // checkBox_install_frm
            // 
            this.checkBox_install_frm.Location = new System.Drawing.Point(450, 16);
            this.checkBox_install_frm.Name = "checkBox_install_frm";
            this.checkBox_install_frm.Size = new System.Drawing.Size(420, 24);
            this.checkBox_install_frm.TabIndex = 5;
            this.checkBox_install_frm.Text = LocRM.GetString("strMessage_Inst_Frm_False");
            this.checkBox_install_frm.CheckedChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // datePicker_Frm
            // 
            this.datePicker_Frm.Location = new System.Drawing.Point(450, 48);
            this.datePicker_Frm.Name = "datePicker_Frm";
            this.datePicker_Frm.Size = new System.Drawing.Size(200, 20);
            this.datePicker_Frm.TabIndex = 6;
            this.datePicker_Frm.ValueChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // timePicker_Frm
            // 
            this.timePicker_Frm.Location = new System.Drawing.Point(658, 48);
            this.timePicker_Frm.Name = "timePicker_Frm";
            this.timePicker_Frm.ShowUpDown = true;
            this.timePicker_Frm.Size = new System.Drawing.Size(120, 20);
            this.timePicker_Frm.TabIndex = 7;
            this.timePicker_Frm.ValueChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // txt_frm_msi_prefix
            // 
            this.txt_frm_msi_prefix.Location = new System.Drawing.Point(450, 78);
            this.txt_frm_msi_prefix.Name = "txt_frm_msi_prefix";
            this.txt_frm_msi_prefix.Size = new System.Drawing.Size(200, 20);
            this.txt_frm_msi_prefix.TabIndex = 8;
            this.txt_frm_msi_prefix.Text = global::DocListUploader.Properties.Settings.Default.frm_msi_prefix;
            this.txt_frm_msi_prefix.TextChanged += new System.EventHandler(this.txt_frm_msi_prefix_TextChanged);
            // 
            // txt_frm_msi_suffix
            // 
            this.txt_frm_msi_suffix.Location = new System.Drawing.Point(658, 78);
            this.txt_frm_msi_suffix.Name = "txt_frm_msi_suffix";
            this.txt_frm_msi_suffix.Size = new System.Drawing.Size(200, 20);
            this.txt_frm_msi_suffix.TabIndex = 9;
            this.txt_frm_msi_suffix.Text = global::DocListUploader.Properties.Settings.Default.frm_msi_suffix;
            this.txt_frm_msi_suffix.TextChanged += new System.EventHandler(this.txt_frm_msi_suffix_TextChanged);
            // 
            // label_MSI_Frm_Switches
            // 
            this.label_MSI_Frm_Switches.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_MSI_Frm_Switches.ForeColor = System.Drawing.Color.Blue;
            this.label_MSI_Frm_Switches.Location = new System.Drawing.Point(450, 104);
            this.label_MSI_Frm_Switches.Name = "label_MSI_Frm_Switches";
            this.label_MSI_Frm_Switches.Size = new System.Drawing.Size(408, 20);
            this.label_MSI_Frm_Switches.Text = "MSI switches (prefix, suffix)";
            this.label_MSI_Frm_Switches.Click += new System.EventHandler(this.label_MSI_Frm_Switches_Click);
            // 
            // label_Frm_Path
            // 
            this.label_Frm_Path.Location = new System.Drawing.Point(450, 130);
            this.label_Frm_Path.Name = "label_Frm_Path";
            this.label_Frm_Path.Size = new System.Drawing.Size(420, 40);
            this.label_Frm_Path.Text = LocRM.GetString("strMessage_Download_Frm");
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 190);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(200, 20);
            this.label5.Text = "Check interval (hh:mm):";
            // 
            // timePicker_Interval
            // 
            this.timePicker_Interval.CustomFormat = "HH:mm";
            this.timePicker_Interval.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePicker_Interval.Location = new System.Drawing.Point(220, 187);
            this.timePicker_Interval.Name = "timePicker_Interval";
            this.timePicker_Interval.ShowUpDown = true;
            this.timePicker_Interval.Size = new System.Drawing.Size(120, 20);
            this.timePicker_Interval.TabIndex = 10;
            this.timePicker_Interval.ValueChanged += new System.EventHandler(this.Drv_Frm_Int_ValueChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.chkRemPass);
            this.tabPage5.Controls.Add(this.chkRemAutoStart);
            this.tabPage5.Controls.Add(this.chkRemAutoMin);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Login";
            // 
            // chkRemPass
            // 
            this.chkRemPass.Checked = global::DocListUploader.Properties.Settings.Default.rem_pass;
            this.chkRemPass.Location = new System.Drawing.Point(12, 16);
            this.chkRemPass.Name = "chkRemPass";
            this.chkRemPass.Size = new System.Drawing.Size(300, 24);
            this.chkRemPass.TabIndex = 0;
            this.chkRemPass.Text = "Remember password";
            this.chkRemPass.CheckedChanged += new System.EventHandler(this.chkRemPass_CheckedChanged);
            // 
            // chkRemAutoStart
            // 
            this.chkRemAutoStart.Checked = global::DocListUploader.Properties.Settings.Default.rem_auto_start;
            this.chkRemAutoStart.Location = new System.Drawing.Point(12, 46);
            this.chkRemAutoStart.Name = "chkRemAutoStart";
            this.chkRemAutoStart.Size = new System.Drawing.Size(300, 24);
            this.chkRemAutoStart.TabIndex = 1;
            this.chkRemAutoStart.Text = "Start automatically";
            this.chkRemAutoStart.CheckedChanged += new System.EventHandler(this.chkRemAutoStart_CheckedChanged);
            // 
            // chkRemAutoMin
            // 
            this.chkRemAutoMin.Checked = global::DocListUploader.Properties.Settings.Default.rem_auto_min;
            this.chkRemAutoMin.Location = new System.Drawing.Point(12, 76);
            this.chkRemAutoMin.Name = "chkRemAutoMin";
            this.chkRemAutoMin.Size = new System.Drawing.Size(300, 24);
            this.chkRemAutoMin.TabIndex = 2;
            this.chkRemAutoMin.Text = "Start minimised";
            this.chkRemAutoMin.CheckedChanged += new System.EventHandler(this.chkRemAutoMin_CheckedChanged);
            // 
            // app_runtime_timer
            // 
            this.app_runtime_timer.Enabled = true;
            this.app_runtime_timer.Interval = 3600000;
            this.app_runtime_timer.Tick += new System.EventHandler(this.app_runtime_timer_Elapsed);
            // 
            // OptionsForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.ResumeLayout(false);

        } // close InitializeComponent

        private void OptionsForm_Load(object sender, System.EventArgs e)
        {
            read_safs();
            Drv_Frmw_Cust_Date_Time_Pickers();
            Drv_Frm_Int_Invoke_Method();
            Custom_File_Name_First_ComboBox.SelectedItem = Properties.Settings.Default.First_File_N;
            Custom_File_Name_Second_ComboBox.SelectedItem = Properties.Settings.Default.Second_File_N;
            Update_First_Second_File_Names();
        }

        private void btn_Get_SCN_SQL_Click(object sender, System.EventArgs e)
        {
            Thread read_scanners = new Thread(new ThreadStart(this.Read_Scanner_SQL));
            read_scanners.IsBackground = true;
            read_scanners.Start();
        }
    }
}
