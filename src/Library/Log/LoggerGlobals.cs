using System;
using System.IO;

namespace CatChecker.Library.Log
{
	public static class LoggerGlobals
	{
		/// <summary>
		/// The log folder beside the program; it ends with a separator.
		/// </summary>
		public static readonly string LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log") + Path.DirectorySeparatorChar;
	}
}
