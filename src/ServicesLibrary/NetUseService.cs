using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CatChecker.ServicesLibrary
{
	/// <summary>
	/// Opens and removes network connections (mpr.dll); a failure throws a Win32Exception.
	/// </summary>
	public static class NetUseService
	{
		public enum ForceCond
		{
			FORCE_CLOSE_SESS
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class NETRESOURCE
		{
			public int dwScope = 0;
			public int dwType = 0; // RESOURCETYPE_ANY
			public int dwDisplayType = 0;
			public int dwUsage = 0;
			public string lpLocalName = null;
			public string lpRemoteName = null;
			public string lpComment = null;
			public string lpProvider = null;
		}

		[DllImport("mpr.dll", CharSet = CharSet.Unicode)]
		private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string userName, int flags);

		[DllImport("mpr.dll", CharSet = CharSet.Unicode)]
		private static extern int WNetCancelConnection2(string name, int flags, bool force);

		/// <summary>
		/// Connects to the UNC path (e.g. "\\HOST") as "domain\user".
		/// </summary>
		public static void NetUseWithCredentials(string unc, string user, string domain, string pw) {
			NETRESOURCE res = new NETRESOURCE();
			res.lpRemoteName = unc;
			int code = WNetAddConnection2(res, pw, domain + "\\" + user, 0);
			if (code != 0) {
				throw new Win32Exception(code);
			}
		}

		/// <summary>
		/// Removes the connection to the UNC path; useName is not needed for it.
		/// </summary>
		public static void NetUseDel(ref string unc, string useName, ForceCond cond) {
			int code = WNetCancelConnection2(unc, 0, cond == ForceCond.FORCE_CLOSE_SESS);
			if (code != 0) {
				throw new Win32Exception(code);
			}
		}
	}
}
