using System;

namespace CatChecker.Library.Log
{
	/// <summary>
	/// Holds the log file set once at start; every logger writes to it.
	/// </summary>
	public static class LoggerFactory
	{
		internal static string logFile;
		internal static string appName;
		internal static int minLevel;
		internal static string context;

		/// <summary>
		/// minLevel: lines below it are left out (0 debug, 1 info, 2 error).
		/// </summary>
		public static void InitializeLoggerInstance(string file, string applicationName, int minimumLevel, string topContext) {
			logFile = file;
			appName = applicationName;
			minLevel = minimumLevel;
			context = topContext;
		}

		public static ILogger getInstance(Type type) {
			return new LoggerImpl(type.Name);
		}
	}
}
