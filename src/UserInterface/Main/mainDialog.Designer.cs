namespace CatChecker.UserInterface.Main
{
	partial class mainDialog
	{
		private System.ComponentModel.IContainer components = null;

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
			this.pnlTop = new System.Windows.Forms.Panel();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.rdbHostLocal = new System.Windows.Forms.RadioButton();
			this.rdbRemoteHost = new System.Windows.Forms.RadioButton();
			this.cboRemoteHost = new System.Windows.Forms.ComboBox();
			this.btuStartChecks = new System.Windows.Forms.Button();
			this.btuStopChecks = new System.Windows.Forms.Button();
			this.chkDebugMode = new System.Windows.Forms.CheckBox();
			this.btuChangeIdentity = new System.Windows.Forms.Button();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.stsMain = new System.Windows.Forms.StatusStrip();
			this.lblLoadingIcon = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblMainStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblIdentityStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.stsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.picLogo);
			this.pnlTop.Controls.Add(this.rdbHostLocal);
			this.pnlTop.Controls.Add(this.rdbRemoteHost);
			this.pnlTop.Controls.Add(this.cboRemoteHost);
			this.pnlTop.Controls.Add(this.btuStartChecks);
			this.pnlTop.Controls.Add(this.btuStopChecks);
			this.pnlTop.Controls.Add(this.chkDebugMode);
			this.pnlTop.Controls.Add(this.btuChangeIdentity);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Size = new System.Drawing.Size(900, 70);
			// 
			// picLogo
			// 
			this.picLogo.Image = global::CatChecker.Properties.Resources.epos_60pixel;
			this.picLogo.Location = new System.Drawing.Point(6, 5);
			this.picLogo.Size = new System.Drawing.Size(160, 60);
			// 
			// rdbHostLocal
			// 
			this.rdbHostLocal.AutoSize = true;
			this.rdbHostLocal.Checked = true;
			this.rdbHostLocal.Location = new System.Drawing.Point(180, 10);
			this.rdbHostLocal.Name = "rdbHostLocal";
			this.rdbHostLocal.Text = "Lokal";
			// 
			// rdbRemoteHost
			// 
			this.rdbRemoteHost.AutoSize = true;
			this.rdbRemoteHost.Location = new System.Drawing.Point(180, 37);
			this.rdbRemoteHost.Name = "rdbRemoteHost";
			this.rdbRemoteHost.Text = "Remote";
			this.rdbRemoteHost.CheckedChanged += new System.EventHandler(this.rdbRemoteHost_CheckedChanged);
			// 
			// cboRemoteHost
			// 
			this.cboRemoteHost.Enabled = false;
			this.cboRemoteHost.Location = new System.Drawing.Point(250, 35);
			this.cboRemoteHost.Name = "cboRemoteHost";
			this.cboRemoteHost.Size = new System.Drawing.Size(200, 21);
			// 
			// btuStartChecks
			// 
			this.btuStartChecks.Location = new System.Drawing.Point(460, 34);
			this.btuStartChecks.Name = "btuStartChecks";
			this.btuStartChecks.Size = new System.Drawing.Size(110, 23);
			this.btuStartChecks.Text = "Prüfung starten";
			// 
			// btuStopChecks
			// 
			this.btuStopChecks.Enabled = false;
			this.btuStopChecks.Location = new System.Drawing.Point(576, 34);
			this.btuStopChecks.Name = "btuStopChecks";
			this.btuStopChecks.Size = new System.Drawing.Size(110, 23);
			this.btuStopChecks.Text = "Prüfung stoppen";
			// 
			// chkDebugMode
			// 
			this.chkDebugMode.AutoSize = true;
			this.chkDebugMode.Location = new System.Drawing.Point(775, 10);
			this.chkDebugMode.Name = "chkDebugMode";
			this.chkDebugMode.Text = "Debug-Modus";
			// 
			// btuChangeIdentity
			// 
			this.btuChangeIdentity.Location = new System.Drawing.Point(775, 34);
			this.btuChangeIdentity.Name = "btuChangeIdentity";
			this.btuChangeIdentity.Size = new System.Drawing.Size(115, 23);
			this.btuChangeIdentity.Text = "Identität ändern...";
			this.btuChangeIdentity.Click += new System.EventHandler(this.btuChangeIdentity_Click);
			// 
			// tabMain
			// 
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.Name = "tabMain";
			// 
			// stsMain
			// 
			this.stsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblLoadingIcon,
			this.lblMainStatus,
			this.lblIdentityStatus});
			// 
			// lblLoadingIcon
			// 
			this.lblLoadingIcon.Image = global::CatChecker.Properties.Resources.loading_apple;
			this.lblLoadingIcon.Visible = false;
			// 
			// lblMainStatus
			// 
			this.lblMainStatus.Spring = true;
			this.lblMainStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainDialog
			// 
			this.ClientSize = new System.Drawing.Size(900, 650);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.stsMain);
			this.Name = "mainDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CAT Checker {0}.{1}.{2}";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.mainDialog_FormClosed);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.stsMain.ResumeLayout(false);
			this.stsMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.RadioButton rdbHostLocal;
		private System.Windows.Forms.RadioButton rdbRemoteHost;
		private System.Windows.Forms.ComboBox cboRemoteHost;
		private System.Windows.Forms.Button btuStartChecks;
		private System.Windows.Forms.Button btuStopChecks;
		private System.Windows.Forms.CheckBox chkDebugMode;
		private System.Windows.Forms.Button btuChangeIdentity;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.StatusStrip stsMain;
		private System.Windows.Forms.ToolStripStatusLabel lblLoadingIcon;
		private System.Windows.Forms.ToolStripStatusLabel lblMainStatus;
		private System.Windows.Forms.ToolStripStatusLabel lblIdentityStatus;
	}
}
