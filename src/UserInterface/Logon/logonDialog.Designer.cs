using CatChecker.Library.Log;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CatChecker.UserInterface.Logon
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class logonDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox txtUser;
        internal System.Windows.Forms.TextBox txtPasswort;
        internal System.Windows.Forms.Button btuChangeIdentity;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Button btuCancel;

        public logonDialog(logonDialogController c)
        {
            InitializeComponent();

            mController = c;
        }
        // Dialog overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // NOTE: The following procedure is required by the Windows Dialog Designer
        // It can be modified using the Windows Dialog Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPasswort = new System.Windows.Forms.TextBox();
            this.btuChangeIdentity = new System.Windows.Forms.Button();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.btuCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = global::CatChecker.Properties.Resources.epos_Logo;
            this.PictureBox1.Location = new System.Drawing.Point(268, 12);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(136, 50);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PictureBox1.TabIndex = 0;
            this.PictureBox1.TabStop = false;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(68, 45);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(159, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Administratorkennung eingeben:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(71, 61);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(191, 20);
            this.txtUser.TabIndex = 2;
            this.txtUser.Text = "CORP00\\[user]-adm";
            // 
            // txtPasswort
            // 
            this.txtPasswort.Location = new System.Drawing.Point(71, 87);
            this.txtPasswort.Name = "txtPasswort";
            this.txtPasswort.PasswordChar = Microsoft.VisualBasic.Strings.ChrW(42);
            this.txtPasswort.Size = new System.Drawing.Size(191, 20);
            this.txtPasswort.TabIndex = 3;
            // 
            // btuChangeIdentity
            // 
            this.btuChangeIdentity.Location = new System.Drawing.Point(97, 113);
            this.btuChangeIdentity.Name = "btuChangeIdentity";
            this.btuChangeIdentity.Size = new System.Drawing.Size(82, 23);
            this.btuChangeIdentity.TabIndex = 4;
            this.btuChangeIdentity.Text = "Anmelden";
            this.btuChangeIdentity.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(13, 64);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(52, 13);
            this.Label2.TabIndex = 5;
            this.Label2.Text = "Benutzer:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(13, 90);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(53, 13);
            this.Label3.TabIndex = 6;
            this.Label3.Text = "Passwort:";
            // 
            // btuCancel
            // 
            this.btuCancel.Location = new System.Drawing.Point(185, 113);
            this.btuCancel.Name = "btuCancel";
            this.btuCancel.Size = new System.Drawing.Size(77, 23);
            this.btuCancel.TabIndex = 7;
            this.btuCancel.Text = "Abbrechen...";
            this.btuCancel.UseVisualStyleBackColor = true;
            // 
            // logonDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 166);
            this.Controls.Add(this.btuCancel);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.btuChangeIdentity);
            this.Controls.Add(this.txtPasswort);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.PictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "logonDialog";
            this.Text = "CAT Checker {0}.{1}.{2} - Login";
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }

}
