using System;
using System.Runtime.InteropServices;

namespace CatChecker.ServicesLibrary
{
	/// <summary>
	/// Checks a user's password through a network logon (advapi32.dll).
	/// </summary>
	public class ImpersonationService
	{
		private const int LOGON32_LOGON_NETWORK = 3;
		private const int LOGON32_PROVIDER_DEFAULT = 0;

		[DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern bool LogonUser(string user, string domain, string password, int logonType, int logonProvider, out IntPtr token);

		[DllImport("kernel32", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr handle);

		/// <summary>
		/// user is "DOMAIN\user" or a bare "user" (a local account, domain ".").
		/// </summary>
		public bool checkPassword(string user, string password) {
			string domain = ".";
			int sep = user.IndexOf('\\');
			if (sep >= 0) {
				domain = user.Substring(0, sep);
				user = user.Substring(sep + 1);
			}
			IntPtr token;
			if (!LogonUser(user, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token)) {
				return false;
			}
			CloseHandle(token);
			return true;
		}
	}
}
