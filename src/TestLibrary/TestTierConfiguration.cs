using System;
using System.Collections;
using System.Collections.Generic;
using CatChecker.Library;

namespace CatChecker.TestLibrary
{
	/// <summary>
	/// One test of the tests section: the plugin that shows it, and the program with its arguments.
	/// The arguments may hold %TESTID%, %HOSTNAME% and %TCPPORT%.
	/// </summary>
	public class TestTierConfigurationEntry
	{
		public int id;
		public string name;
		public string plugin;
		public string program;
		public string arguments;
	}

	public class TestTierConfiguration
	{
		public readonly List<TestTierConfigurationEntry> entries = new List<TestTierConfigurationEntry>();

		public TestTierConfiguration(XMLConfParser conf) {
			foreach (DictionaryEntry entry in conf.getEntries()) {
				Hashtable values = (Hashtable)entry.Value;
				TestTierConfigurationEntry test = new TestTierConfigurationEntry();
				test.id = int.Parse(Convert.ToString(values["id"]));
				test.name = Convert.ToString(values["name"]);
				test.plugin = Convert.ToString(values["plugin"]);
				test.program = Convert.ToString(values["program"]);
				test.arguments = Convert.ToString(values["arguments"]);
				entries.Add(test);
			}
		}
	}
}
