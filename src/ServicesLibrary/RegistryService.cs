using System;
using System.Collections;
using Microsoft.Win32;

namespace CatChecker.ServicesLibrary
{
	/// <summary>
	/// Keeps the recently checked hosts under HKEY_CURRENT_USER\Software\CatChecker and replaces
	/// environment variables in strings.
	/// </summary>
	public static class RegistryService
	{
		private const string KEY_PATH = "Software\\CatChecker";
		private const string HOSTS_VALUE = "CheckedHosts";

		/// <summary>
		/// The hosts in stored order; an empty list when none are kept.
		/// </summary>
		public static ArrayList getCheckedHostsList() {
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_PATH)) {
				string[] hosts = (key == null) ? null : key.GetValue(HOSTS_VALUE) as string[];
				return (hosts == null) ? new ArrayList() : new ArrayList(hosts);
			}
		}

		public static void setCheckedHostsList(ArrayList hosts) {
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY_PATH)) {
				key.SetValue(HOSTS_VALUE, (string[])hosts.ToArray(typeof(string)), RegistryValueKind.MultiString);
			}
		}

		/// <summary>
		/// Replaces %NAME% with the value of the environment variable NAME.
		/// </summary>
		public static string getEnvReplacedString(string s) {
			return Environment.ExpandEnvironmentVariables(s);
		}
	}
}
