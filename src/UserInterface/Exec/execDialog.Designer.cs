namespace CatChecker.UserInterface.Exec
{
	partial class execDialog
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
			this.grpExec = new System.Windows.Forms.GroupBox();
			this.flpExec = new System.Windows.Forms.FlowLayoutPanel();
			this.grpExec.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpExec
			// 
			this.grpExec.Controls.Add(this.flpExec);
			this.grpExec.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpExec.Location = new System.Drawing.Point(0, 0);
			this.grpExec.Name = "grpExec";
			this.grpExec.Size = new System.Drawing.Size(881, 518);
			this.grpExec.TabIndex = 0;
			this.grpExec.TabStop = false;
			this.grpExec.Text = "Aktionen";
			// 
			// flpExec
			// 
			this.flpExec.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpExec.Location = new System.Drawing.Point(3, 16);
			this.flpExec.Name = "flpExec";
			this.flpExec.Size = new System.Drawing.Size(875, 499);
			this.flpExec.TabIndex = 0;
			// 
			// execDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpExec);
			this.Name = "execDialog";
			this.Size = new System.Drawing.Size(881, 518);
			this.grpExec.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox grpExec;
		private System.Windows.Forms.FlowLayoutPanel flpExec;
	}
}
