using System;
using System.Windows.Forms;

namespace DocListUploader
{
    // The session's hidden form: it shows nothing itself, hides the login form, opens the main window
    // (OptionsForm) and ends the program when that window closes.
    public class HiddenForm : System.Windows.Forms.Form
    {
        private frmLogin _login;

        public HiddenForm() : this(null)
        {
        }

        public HiddenForm(frmLogin login)
        {
            _login = login;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(1, 1);
            this.Load += new System.EventHandler(this.HiddenForm_Load);
        }

        private void HiddenForm_Load(object sender, EventArgs e)
        {
            // Mono's nested message loops end reliably only when the main window is opened from this
            // form's own loop and the program ends from the loop outside it.
            this.BeginInvoke(new MethodInvoker(this.Open_Options));
        }

        private void Open_Options()
        {
            if (_login != null)
            {
                _login.Hide();
            }

            new OptionsForm().ShowDialog();
            this.Close();

            System.Windows.Forms.Timer exit_timer = new System.Windows.Forms.Timer();
            exit_timer.Interval = 1;
            exit_timer.Tick += delegate { exit_timer.Stop(); System.Windows.Forms.Application.Exit(); };
            exit_timer.Start();
        }
    }
}
