using System;
using CatChecker.Library.StateViewer;

namespace CatChecker.PluginLibrary
{
	/// <summary>
	/// A plugin shows its results in its own tab. StateChanged is raised with the plugin as sender
	/// whenever its state changes.
	/// </summary>
	public interface IPlugin
	{
		state state { get; }
		event EventHandler StateChanged;
		void resetUI();
	}
}
