/*
 * A fixed-size dialog whose link text is the download address, and clicking the link opens that
 * address; Close is both the accept and the cancel button, so it answers Enter and Escape.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace GIVisualEditor
{
    /// <summary>
    /// Tells that a newer version can be downloaded, with the address as a link that opens it
    /// </summary>
    public class UpgradeUI : Form
    {
        private Label lblMessage;
        private LinkLabel linkDownload;
        private Button btnClose;

        public UpgradeUI(string downloadUrl)
        {
            InitializeComponent();
            this.linkDownload.Text = downloadUrl;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.linkDownload = new LinkLabel();
            this.btnClose = new Button();
            this.SuspendLayout();

            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(12, 15);
            this.lblMessage.Text = "A newer version of GI Visual Editor can be downloaded from:";

            this.linkDownload.AutoSize = true;
            this.linkDownload.Location = new Point(12, 40);
            this.linkDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(linkDownload_LinkClicked);

            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(337, 75);
            this.btnClose.Text = "Close";

            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(424, 110);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.linkDownload, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upgrade available";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void linkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the link's shown text, which is the address given to the constructor,
            // straight to Process.Start.
            Process.Start(this.linkDownload.Text);
        }
    }
}
