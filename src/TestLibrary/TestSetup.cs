using CatChecker.Library;

namespace CatChecker.TestLibrary
{
	/// <summary>
	/// What one test run is run against.
	/// </summary>
	public class TestSetup
	{
		public bool connectRemote;
		public string hostName;
		public LoginItem loginItem;
		public int tcpServerPort;
	}
}
