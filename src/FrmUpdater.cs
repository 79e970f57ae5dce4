/*
 * Downloads a new copy of a program over its own path and relaunches it. Main fills the two static
 * fields, Load disables the 3-second download timer if either is empty, and the first tick calls
 * UpdateHelper.DownloadFile. Success starts a one-second countdown ending in restart and exit;
 * failure enables the manual restart and retry buttons.
 */
using Avatar;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;

namespace Avatar
{
    public partial class FrmUpdater : Form
    {
        public static string RestartSoft;
        public static string DownUrl;

        public FrmUpdater()
        {
            InitializeComponent();

        }

        private void FrmUpdater_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + " " + App.UPDATER_VERSION;
            if (string.IsNullOrEmpty(DownUrl) || string.IsNullOrEmpty(RestartSoft))
            {
                tmrDown.Enabled = false;
                btnRestart.Enabled = false;
                btnReDown.Enabled = false;
            }
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            Process.Start(RestartSoft);
            Application.Exit();
        }

        private void tmrDown_Tick(object sender, EventArgs e)
        {
            // Stopped first so the download runs once; the tick handler blocks until DownloadFile
            // returns.
            tmrDown.Enabled = false;
            if (UpdateHelper.DownloadFile(DownUrl, RestartSoft, progressBar1, lblMsg))
            {
                tmrRestart.Enabled = true;
                lblRunTip.Visible = true;
                lblRunSecond.Visible = true;
            }
            else
            {
                btnRestart.Enabled = true;
                btnReDown.Enabled = true;
            }
        }

        private void btnReDown_Click(object sender, EventArgs e)
        {
            btnRestart.Enabled = false;
            btnReDown.Enabled = false;
            // The result is ignored; both buttons are re-enabled either way.
            UpdateHelper.DownloadFile(DownUrl, RestartSoft, progressBar1, lblMsg);
            btnRestart.Enabled = true;
            btnReDown.Enabled = true;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void tmrRestart_Tick(object sender, EventArgs e)
        {
            try
            {
                // Tag starts at 4 and the label shows 3, so ticks show 3, 2, 1, 0 and the fifth
                // tick restarts; the decrement below still runs after it.
                if (lblRunSecond.Text == "0")
                {
                    tmrRestart.Enabled = false;
                    btnRestart_Click(sender, e);
                }
                tmrRestart.Tag = Convert.ToInt32(tmrRestart.Tag) - 1;
                lblRunSecond.Text = tmrRestart.Tag.ToString();
            }
            catch (Exception ex)
            {
                MB.Error(ex.Message);
            }

        }

    }
}
