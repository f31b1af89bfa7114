/*
 * Shows a fixed, centered 240×80 dialog without a control box whose only content is a filled
 * label; the owning code sets ShouldCloseNow and a polling timer closes the form.
 */
using System;
using System.Windows.Forms;

namespace DocListUploader
{
    // A small "please wait" window; its timer closes it once ShouldCloseNow is set.
    public class PleaseWaitDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Plain field with no locking. The form closes up to one timer interval later, 100 ms by
        /// default since no Interval is set, and only while its message loop runs, because Timer
        /// ticks arrive through it.
        /// </summary>
        public bool ShouldCloseNow;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer tmrCheckIfNeedToCloseDialog;

        public PleaseWaitDlg()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            // Created in components so the Dispose below frees the timer with the form.
            this.tmrCheckIfNeedToCloseDialog = new System.Windows.Forms.Timer(this.components);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Text = "Please wait...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tmrCheckIfNeedToCloseDialog.Enabled = true;
            this.tmrCheckIfNeedToCloseDialog.Tick += new System.EventHandler(this.tmrCheckIfNeedToCloseDialog_Tick);
            this.ClientSize = new System.Drawing.Size(240, 80);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait";
        }

        private void tmrCheckIfNeedToCloseDialog_Tick(object sender, EventArgs e)
        {
            if (ShouldCloseNow)
            {
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
