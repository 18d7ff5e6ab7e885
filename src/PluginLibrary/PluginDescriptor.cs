namespace CatChecker.PluginLibrary
{
	/// <summary>
	/// A loaded plugin under the name that config.xml gives it.
	/// </summary>
	public class PluginDescriptor
	{
		private readonly string _name;
		private readonly IPlugin _plugin;

		public PluginDescriptor(string name, IPlugin plugin) {
			_name = name;
			_plugin = plugin;
		}

		/// <summary>
		/// The plugin, or null when the name is not its own.
		/// </summary>
		public IPlugin getPlugin(string name) {
			return name == _name ? _plugin : null;
		}
	}
}
