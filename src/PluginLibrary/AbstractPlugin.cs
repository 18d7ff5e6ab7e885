using System;
using System.Windows.Forms;
using CatChecker.Library.StateViewer;

namespace CatChecker.PluginLibrary
{
	/// <summary>
	/// Base of all plugins. A plugin is the control shown in its own tab of the main dialog.
	/// </summary>
	public abstract class AbstractPlugin : UserControl, IPlugin
	{
		private state _state = state.ok;

		public event EventHandler StateChanged;

		public state state
		{
			get { return _state; }
		}

		protected void setState(state newState) {
			_state = newState;
			if (StateChanged != null) {
				StateChanged(this, EventArgs.Empty);
			}
		}

		public abstract void resetUI();

		/// <summary>
		/// Called once a test run is over, so the plugin can set its final state.
		/// </summary>
		public abstract void triggerOverallFinishedEvent();
	}
}
