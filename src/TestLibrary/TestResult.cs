using CatChecker.Library.StateViewer;

namespace CatChecker.TestLibrary
{
	/// <summary>
	/// What a test process reported: one line "id;state;value".
	/// </summary>
	public class TestResult
	{
		public int id;
		public state state;
		public string value;
	}

	/// <summary>
	/// Told of every result that the test tier receives, on the server's thread.
	/// </summary>
	public interface TestResultListener
	{
		void testResultReceived(TestResult result);
	}
}
