/*
 * Appends timestamped lines to one log file shared by all instances; its path, application name,
 * context and minimum level come from static fields of LoggerFactory, and each instance adds its
 * own class name. A static helper deletes dated log files once they pass a given age.
 */
using System;
using System.Globalization;
using System.IO;

namespace CatChecker.Library.Log
{
	public class LoggerImpl : ILogger
	{
		/// <summary>
		/// Static, so that every instance, whatever its class name, takes turns appending to the
		/// shared file.
		/// </summary>
		private static readonly object fileLock = new object();
		private readonly string _className;

		public bool LoggingActive { get; set; } = true;
		public bool PrintDebugMessages { get; set; }

		public LoggerImpl(string className) {
			_className = className;
		}

		public void error(string message) {
			write(2, "ERROR", message);
		}

		public void info(string message) {
			write(1, "INFO", message);
		}

		public void debug(string message) {
			if (PrintDebugMessages) {
				write(0, "DEBUG", message);
			}
		}

		private void write(int level, string levelName, string message) {
			// Levels run 0 debug, 1 info, 2 error. With minLevel 1, debug lines are dropped here
			// even when PrintDebugMessages is on.
			if (!LoggingActive || LoggerFactory.logFile == null || level < LoggerFactory.minLevel) {
				return;
			}
			string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + levelName + " " + LoggerFactory.appName + " [" + LoggerFactory.context + "." + _className + "] " + message;
			lock (fileLock) {
				File.AppendAllText(LoggerFactory.logFile, line + Environment.NewLine);
			}
		}

		/// <summary>
		/// Deletes the files named prefix + date + suffix in dir whose date is more than days back.
		/// </summary>
		public static void doLogRotation(DirectoryInfo dir, string prefix, string suffix, string dateFormat, int days) {
			foreach (FileInfo file in dir.GetFiles(prefix + "*" + suffix)) {
				// This is the text between prefix and suffix, e.g. what follows "CatChecker_" and
				// precedes ".log". Names whose middle does not parse with dateFormat are kept.
				string datePart = file.Name.Substring(prefix.Length, file.Name.Length - prefix.Length - suffix.Length);
				DateTime date;
				// With days 30, a file is deleted only if its date lies before today minus 30
				// days, so a file dated exactly 30 days back stays.
				if (DateTime.TryParseExact(datePart, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
					&& date < DateTime.Today.AddDays(-days)) {
					file.Delete();
				}
			}
		}
	}
}
