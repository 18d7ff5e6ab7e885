/*
 * Runs the administrator logon dialog: the constructor creates the dialog and wires its events,
 * and show opens it modally. A login attempt needs both fields filled, then checks the credentials
 * with ImpersonationService and hands them to app.setLoginItem before the dialog is hidden. The
 * user field is refilled from the current Windows identity whenever the dialog is shown or hidden,
 * and Cancel ends the whole process.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using CatChecker.Library;
using CatChecker.UserInterface.Main;
using CatChecker.ServicesLibrary;
using CatChecker.UserInterface.Logon;
using Microsoft.VisualBasic;

namespace CatChecker.UserInterface.Logon
{
    public class logonDialogController : AbstractController
	{
        private new App app;
        private logonDialog dialog;
        public override System.Windows.Forms.Form getDialog()
        {
            return dialog;
        }
        public override void setDialog(System.Windows.Forms.Form d)
        {
            dialog = (logonDialog)d;
        }

        public logonDialogController(App app)
        {
            this.app = app;
            // The dialog must exist before the handlers below can be attached to its controls.
            setDialog(new logonDialog(this));
            dialog.Activated += dialogActivated;
            dialog.btuChangeIdentity.Click += loginUser;
            dialog.txtPasswort.KeyPress += dialogTxtPasswort_KeyPress;
            dialog.VisibleChanged += dialog_VisibleChanged;
            dialog.btuCancel.Click += dialogBtuCancel_Click;
        }

        public override void show()
        {
            System.Version ver = new System.Version(System.Windows.Forms.Application.ProductVersion);
            dialog.Text = string.Format(dialog.Text, ver.Major, ver.Minor, ver.Revision);
            dialog.ShowDialog();
        }

        public override void shutdown()
        {
            // Hiding raises VisibleChanged while dialog is still set, so the fields are reset and
            // the password cleared before the reference is dropped.
            dialog.Hide();
            dialog = null;
        }

        private void dialogActivated(object sender, System.EventArgs e)
        {
            if (Form.ActiveForm != null)
            {
                // Runs on every activation and removes the close command from the system menu, so
                // the dialog can only be left through login or Cancel.
                dialog.NoFormCloseButton(Form.ActiveForm.Handle.ToInt32());
                dialog.txtPasswort.Focus();
            }
        }

        // Abfrage ob eine Eingabe von Enter kommt
        private void dialogTxtPasswort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Keys.Return converts to the carriage-return character, so Enter in the password box
            // takes the same path as the login button.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                loginUser(sender, e);
            }
        }

        private void loginUser(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(dialog.txtUser.Text) & !string.IsNullOrEmpty(dialog.txtPasswort.Text))
            {
                ImpersonationService impersonator = new ImpersonationService();
                bool loggedIn = impersonator.checkPassword(dialog.txtUser.Text, dialog.txtPasswort.Text);
                if (loggedIn)
                {
                    try
                    {
                        // A FormatException from setLoginItem is treated as a user name without a
                        // domain part; the dialog then stays open with reset fields.
                        app.setLoginItem(dialog.txtUser.Text, dialog.txtPasswort.Text);
                    }
                    catch (System.FormatException)
                    {
                        Interaction.MsgBox("Der Benutzer wurde ohne Domain angegeben. (DOMAIN\\User)", MsgBoxStyle.Critical);
                        resetInputFields();
                        return;
                    }
                    shutdown();
                }
                else
                {
                    Interaction.MsgBox("Benutzername und Passwort falsch", MsgBoxStyle.Critical);
                }
            }
            else
            {
                Interaction.MsgBox("Kein User und/oder kein Passwort angegeben!", MsgBoxStyle.Exclamation);
            }
        }

        public void resetInputFields()
        {
            dialog.txtPasswort.Text = "";
            dialog.txtUser.Text = WindowsIdentity.GetCurrent().Name;
            if (!dialog.txtUser.Text.ToLower().Contains("-adm"))
            {
                dialog.txtUser.Text += "-adm";
            }
        }

        private void dialogBtuCancel_Click(object sender, System.EventArgs e)
        {
            resetInputFields();
            // Exits the process with code 0 rather than just closing the dialog.
            System.Environment.Exit(0);
        }

        private void dialog_VisibleChanged(object sender, System.EventArgs e)
        {
            // sets the domain and id
            resetInputFields();
        }
    }
}
