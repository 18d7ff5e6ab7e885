using System;
using System.Windows.Forms;

using CatChecker.Library.StateViewer;
using CatChecker.PluginLibrary;
using CatChecker.UserInterface.Logon;

namespace CatChecker.UserInterface.Main
{
	/// <summary>
	/// Main window: target selection, start/stop, a tab per plugin and the status bar. Methods
	/// called from the watchdog thread marshal to the UI thread themselves.
	/// </summary>
	public partial class mainDialog : Form
	{
		public delegate void UpdateControlEnabledHandler(Control c, bool enabled);
		public delegate void PluginStatesHandler(TabControl tab, state s);
		public delegate void PluginStateChangedHandler(TabControl tab, IPlugin plugin, state s);

		public mainDialogController mainDialogController;

		public mainDialog()
		{
			InitializeComponent();
		}

		public RadioButton getRdbHostLocal() {
			return rdbHostLocal;
		}

		public RadioButton getRdbRemoteHost() {
			return rdbRemoteHost;
		}

		public ComboBox getCboRemoteHost() {
			return cboRemoteHost;
		}

		public Button getBtuStartChecks() {
			return btuStartChecks;
		}

		public Button getBtuStopChecks() {
			return btuStopChecks;
		}

		public CheckBox getChkDebugMode() {
			return chkDebugMode;
		}

		public TabControl getMainTab() {
			return tabMain;
		}

		public void setIdentityStatusLabel(string text) {
			lblIdentityStatus.Text = text;
		}

		public void setMainStatusLabel(string text) {
			if (InvokeRequired) {
				Invoke(new Action<string>(setMainStatusLabel), text);
				return;
			}
			lblMainStatus.Text = text;
		}

		public void enableLoadingIcon() {
			if (InvokeRequired) {
				Invoke(new MethodInvoker(enableLoadingIcon));
				return;
			}
			lblLoadingIcon.Visible = true;
		}

		public void disableLoadingIcon() {
			if (InvokeRequired) {
				Invoke(new MethodInvoker(disableLoadingIcon));
				return;
			}
			lblLoadingIcon.Visible = false;
		}

		/// <summary>
		/// Puts the control into a new tab; the plain caption is kept in the tab's Tag so the
		/// state can be appended to it.
		/// </summary>
		public void addTabPage(ref UserControl control, string name, string caption) {
			TabPage page = new TabPage(caption);
			page.Name = name;
			page.Tag = caption;
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
			tabMain.TabPages.Add(page);
		}

		public void UpdateControlEnabled(Control c, bool enabled) {
			c.Enabled = enabled;
		}

		/// <summary>
		/// All plugin tabs show the given state; the "Exec" tab has none.
		/// </summary>
		public void PluginStatesDelegateHandler(TabControl tab, state s) {
			foreach (TabPage page in tab.TabPages) {
				showTabState(page, s);
			}
		}

		public void pluginStateDelegateHandler_StateChanged(TabControl tab, IPlugin plugin, state s) {
			TabPage page = ((Control)plugin).Parent as TabPage;
			if (page != null) {
				showTabState(page, s);
			}
		}

		/// <summary>
		/// Handler for IPlugin.StateChanged; the sender is the plugin.
		/// </summary>
		public void pluginStateHandler_StateChanged(object sender, EventArgs e) {
			mainDialogController.setPluginState((IPlugin)sender);
		}

		private void showTabState(TabPage page, state s) {
			if (page.Name == "Exec") {
				return;
			}
			string suffix = " (OK)";
			if (s == state.working) {
				suffix = " (läuft)";
			} else if (s == state.error) {
				suffix = " (Fehler)";
			}
			page.Text = Convert.ToString(page.Tag) + suffix;
		}

		private void rdbRemoteHost_CheckedChanged(object sender, EventArgs e) {
			cboRemoteHost.Enabled = rdbRemoteHost.Checked;
		}

		/// <summary>
		/// Opens the logon dialog; a dialog dropped by its controller's shutdown is built anew.
		/// </summary>
		private void btuChangeIdentity_Click(object sender, EventArgs e) {
			App app = App.getInstance();
			if (app.logonDialogController.getDialog() == null) {
				app.logonDialogController = new logonDialogController(app);
			}
			app.logonDialogController.show();
			// Mono leaves the other windows disabled when a modal dialog ends by Hide().
			Enabled = true;
			mainDialogController.setIdentityStatusLabel(app.loginItem.user);
		}

		private void mainDialog_FormClosed(object sender, FormClosedEventArgs e) {
			mainDialogController.shutdown();
			// Under Mono the message loop does not always end with its closed main form.
			Application.ExitThread();
		}
	}
}
