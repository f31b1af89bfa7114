using System;
using System.Windows.Forms;

namespace DocListUploader
{
    // The session's hidden form: it shows nothing itself, hides the login form, opens the main
    // window (OptionsForm) and ends the program when that window closes.
    public class HiddenForm : System.Windows.Forms.Form
    {
        private frmLogin _login;

        public HiddenForm() : this(null)
        {
        }

        public HiddenForm(frmLogin login)
        {
            _login = login;
            this.ShowInTaskbar = false;
            this.Opacity = 0;
            this.Load += new System.EventHandler(this.HiddenForm_Load);
        }

        private void HiddenForm_Load(object sender, EventArgs e)
        {
            if (_login != null)
            {
                _login.Hide();
            }

            new OptionsForm().ShowDialog();
            this.Close();
            System.Windows.Forms.Application.Exit();
        }
    }
}
