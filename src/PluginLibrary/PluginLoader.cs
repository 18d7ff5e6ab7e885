using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CatChecker.Library;
using CatChecker.Library.Log;

namespace CatChecker.PluginLibrary
{
	/// <summary>
	/// Creates each configured plugin by its class name. A plugin's constructor takes the parent
	/// form and the login item.
	/// </summary>
	public class PluginLoader
	{
		private readonly ILogger logger = LoggerFactory.getInstance(typeof(PluginLoader));

		public List<DictionaryEntry> pluginsToLoad;
		public Form parentContainer;
		public LoginItem loginItem;
		/// <summary>name -> PluginDescriptor</summary>
		public readonly Hashtable pluginInstances = new Hashtable();

		public void loadPlugins() {
			foreach (DictionaryEntry entry in pluginsToLoad) {
				try
				{
					Type type = Type.GetType(Convert.ToString(entry.Value), true);
					IPlugin plugin = (IPlugin)Activator.CreateInstance(type, parentContainer, loginItem);
					pluginInstances[entry.Key] = new PluginDescriptor(entry.Key.ToString(), plugin);
					logger.info("Plugin " + entry.Key + " geladen");
				}
				catch (Exception ex)
				{
					logger.error("Plugin " + entry.Key + " (" + entry.Value + ") konnte nicht geladen werden: " + ex);
				}
			}
		}
	}
}
