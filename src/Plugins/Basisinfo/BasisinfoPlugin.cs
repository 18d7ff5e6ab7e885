/*
 * Shows, in its own tab, one list row per test configured for this plugin, keyed by test id.
 * Results may arrive off the UI thread and are passed to the dialog's thread. At the end of a run,
 * tests that sent nothing get a row too. Each row's Tag holds its state, and the plugin's overall
 * state is recomputed from these after every change.
 */
using System.Windows.Forms;
using CatChecker.Library;
using CatChecker.Library.StateViewer;
using CatChecker.PluginLibrary;
using CatChecker.TestLibrary;
using CatChecker.UserInterface.Main;

namespace CatChecker.Plugins.Basisinfo
{
	/// <summary>
	/// Lists the tests configured for "Basisinfo" with their results. Its state is error when any of
	/// its results is error. Test ids count up from 1 in config.xml.
	/// </summary>
	public class BasisinfoPlugin : AbstractPlugin, TestResultListener
	{
		private const string PLUGIN_NAME = "Basisinfo";
		private readonly mainDialog _parent;
		private readonly ListView lvwResults = new ListView();

		public BasisinfoPlugin(Form parentContainer, LoginItem loginItem) {
			_parent = (mainDialog)parentContainer;
			lvwResults.View = View.Details;
			lvwResults.FullRowSelect = true;
			lvwResults.Dock = DockStyle.Fill;
			lvwResults.Columns.Add("Test", 250);
			lvwResults.Columns.Add("Status", 80);
			lvwResults.Columns.Add("Ergebnis", 500);
			Controls.Add(lvwResults);

			UserControl control = this;
			_parent.addTabPage(ref control, PLUGIN_NAME, PLUGIN_NAME);
			// Registered only after the list is built and added, because showResult writes into
			// it.
			_parent.mainDialogController.registerTestResultListenerFromPlugin(this);
		}

		public void testResultReceived(TestResult result) {
			TestTierConfigurationEntry test = _parent.mainDialogController.getTestConfigurationByIdForPlugin(result.id);
			if (test != null && test.plugin == PLUGIN_NAME) {
				// BeginInvoke queues the update and returns at once, so the sender of the result
				// is not held up by the UI.
				_parent.BeginInvoke(new MethodInvoker(() => showResult(test, result.state, result.value)));
			}
		}

		public override void resetUI() {
			lvwResults.Items.Clear();
		}

		/// <summary>
		/// Each of its tests that sent nothing is shown as error ("kein Ergebnis").
		/// </summary>
		public override void triggerOverallFinishedEvent() {
			_parent.Invoke(new MethodInvoker(() => {
				TestTierConfigurationEntry test;
				// Scans ids 1, 2, 3 and so on, stopping at the first id with no configuration. A
				// gap in the numbering therefore hides all later tests from this check.
				for (int id = 1; (test = _parent.mainDialogController.getTestConfigurationByIdForPlugin(id)) != null; id++) {
					if (test.plugin == PLUGIN_NAME && _parent.mainDialogController.getTestResultByIdForPlugin(id) == null) {
						showResult(test, state.error, "kein Ergebnis");
					}
				}
				setState(overallState());
			}));
		}

		private void showResult(TestTierConfigurationEntry test, state testState, string value) {
			// The key is the id as text, so a second result for the same test overwrites its row
			// instead of adding one.
			ListViewItem item = lvwResults.Items[test.id.ToString()];
			if (item == null) {
				item = lvwResults.Items.Add(test.id.ToString(), test.name, -1);
				item.SubItems.Add("");
				item.SubItems.Add("");
			}
			item.SubItems[1].Text = testState.ToString();
			item.SubItems[2].Text = value;
			item.Tag = testState;
			setState(overallState());
		}

		private state overallState() {
			foreach (ListViewItem item in lvwResults.Items) {
				// Relies on showResult having set every Tag. One error row, e.g. states ok, error,
				// ok, makes the whole plugin error; an empty list gives ok.
				if ((state)item.Tag == state.error) {
					return state.error;
				}
			}
			return state.ok;
		}
	}
}
