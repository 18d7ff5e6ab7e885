namespace CatChecker.Library.Log
{
	public interface ILogger
	{
		/// <summary>Nothing is written while false.</summary>
		bool LoggingActive { get; set; }
		/// <summary>debug lines are written only while true.</summary>
		bool PrintDebugMessages { get; set; }

		void error(string message);
		void info(string message);
		void debug(string message);
	}
}
