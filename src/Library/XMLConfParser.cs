using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CatChecker.Library.Log;

namespace CatChecker.Library
{
	/// <summary>
	/// Reads one section of config.xml beside the program. Each element of the section becomes an
	/// entry: its "name" attribute (or "id") as key, all its attributes as a Hashtable.
	/// </summary>
	public class XMLConfParser
	{
		private static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml");

		private readonly ILogger logger = LoggerFactory.getInstance(typeof(XMLConfParser));
		private readonly List<DictionaryEntry> _entries = new List<DictionaryEntry>();

		/// <summary>
		/// False when the file could not be read, or when a mandatory section is missing.
		/// </summary>
		public bool initialized = false;

		/// <summary>
		/// A section that is not mandatory may be missing; it then has no entries.
		/// </summary>
		public XMLConfParser(string section, bool mandatory) {
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(ConfigFile);
				XmlNode sectionNode = doc.DocumentElement.SelectSingleNode(section);
				if (sectionNode == null) {
					initialized = !mandatory;
					if (mandatory) {
						logger.error("Abschnitt <" + section + "> fehlt in " + ConfigFile);
					}
					return;
				}
				foreach (XmlNode node in sectionNode.ChildNodes) {
					if (node.NodeType != XmlNodeType.Element) {
						continue;
					}
					Hashtable values = new Hashtable();
					foreach (XmlAttribute attr in node.Attributes) {
						values[attr.Name] = attr.Value;
					}
					_entries.Add(new DictionaryEntry(values["name"] ?? values["id"], values));
				}
				initialized = true;
			}
			catch (Exception ex)
			{
				logger.error("config.xml (" + section + ") konnte nicht gelesen werden: " + ex.Message);
			}
		}

		/// <summary>
		/// The plugins of the ui section: name -> class.
		/// </summary>
		public IList<DictionaryEntry> availablePlugins
		{
			get {
				List<DictionaryEntry> plugins = new List<DictionaryEntry>();
				foreach (DictionaryEntry entry in _entries) {
					plugins.Add(new DictionaryEntry(entry.Key, ((Hashtable)entry.Value)["class"]));
				}
				return plugins;
			}
		}

		public IList<DictionaryEntry> getEntries() {
			return _entries;
		}

		public IList<DictionaryEntry> getAvailableExecutes() {
			return _entries;
		}
	}
}
