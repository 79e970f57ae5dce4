namespace Avatar
{
    partial class FrmUpdater
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpdater));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tmrDown = new System.Windows.Forms.Timer();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnReDown = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lblRunTip = new System.Windows.Forms.Label();
            this.tmrRestart = new System.Windows.Forms.Timer();
            this.lblRunSecond = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(24, 68);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(408, 25);
            this.progressBar1.TabIndex = 0;
            // 
            // tmrDown
            // 
            this.tmrDown.Enabled = true;
            this.tmrDown.Interval = 3000;
            this.tmrDown.Tick += new System.EventHandler(this.tmrDown_Tick);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(24, 41);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(105, 15);
            this.lblMsg.TabIndex = 7;
            this.lblMsg.Text = "当前下载进度:";
            // 
            // btnRestart
            // 
            this.btnRestart.Enabled = false;
            this.btnRestart.Location = new System.Drawing.Point(27, 191);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(131, 31);
            this.btnRestart.TabIndex = 8;
            this.btnRestart.Text = "手动重启软件";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnReDown
            // 
            this.btnReDown.Enabled = false;
            this.btnReDown.Location = new System.Drawing.Point(181, 191);
            this.btnReDown.Name = "btnReDown";
            this.btnReDown.Size = new System.Drawing.Size(131, 31);
            this.btnReDown.TabIndex = 9;
            this.btnReDown.Text = "手动再次升级";
            this.btnReDown.UseVisualStyleBackColor = true;
            this.btnReDown.Click += new System.EventHandler(this.btnReDown_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(335, 191);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 31);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "关闭";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lblRunTip
            // 
            this.lblRunTip.AutoSize = true;
            this.lblRunTip.Font = new System.Drawing.Font("宋体", 9F);
            this.lblRunTip.ForeColor = System.Drawing.Color.Red;
            this.lblRunTip.Location = new System.Drawing.Point(24, 135);
            this.lblRunTip.Name = "lblRunTip";
            this.lblRunTip.Size = new System.Drawing.Size(217, 15);
            this.lblRunTip.TabIndex = 11;
            this.lblRunTip.Tag = "";
            this.lblRunTip.Text = "升级完成，即将重新运行软件：";
            this.lblRunTip.Visible = false;
            // 
            // tmrRestart
            // 
            this.tmrRestart.Interval = 1000;
            this.tmrRestart.Tag = "4";
            this.tmrRestart.Tick += new System.EventHandler(this.tmrRestart_Tick);
            // 
            // lblRunSecond
            // 
            this.lblRunSecond.AutoSize = true;
            this.lblRunSecond.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRunSecond.ForeColor = System.Drawing.Color.Red;
            this.lblRunSecond.Location = new System.Drawing.Point(247, 126);
            this.lblRunSecond.Name = "lblRunSecond";
            this.lblRunSecond.Size = new System.Drawing.Size(23, 24);
            this.lblRunSecond.TabIndex = 12;
            this.lblRunSecond.Tag = "";
            this.lblRunSecond.Text = "3";
            this.lblRunSecond.Visible = false;
            // 
            // FrmUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 245);
            this.Controls.Add(this.lblRunSecond);
            this.Controls.Add(this.lblRunTip);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnReDown);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUpdater";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例软件自动升级工具";
            this.Load += new System.EventHandler(this.FrmUpdater_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer tmrDown;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnReDown;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lblRunTip;
        private System.Windows.Forms.Timer tmrRestart;
        private System.Windows.Forms.Label lblRunSecond;
    }
}
