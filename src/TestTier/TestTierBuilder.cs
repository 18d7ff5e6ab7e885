/*
 * Turns one configured test into start info for its process, filling the test id and the run's
 * host name and server port into the argument template.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CatChecker.TestLibrary;

namespace CatChecker.TestTier
{
	/// <summary>
	/// Turns the configured tests into the processes of one run.
	/// </summary>
	public class TestTierBuilder
	{
		public readonly TestTierConfiguration configuration;

		public TestTierBuilder(TestTierConfiguration conf) {
			configuration = conf;
		}

		public ProcessStartInfo buildProcess(TestTierConfigurationEntry test, TestSetup setup) {
			string arguments = test.arguments
				.Replace("%TESTID%", test.id.ToString())
				.Replace("%HOSTNAME%", setup.hostName)
				.Replace("%TCPPORT%", setup.tcpServerPort.ToString());
			// For example, the template "%HOSTNAME% %TCPPORT% %TESTID%" with host localhost, port
			// 5000 and id 3 becomes "localhost 5000 3".
			ProcessStartInfo info = new ProcessStartInfo(test.program, arguments);
			info.UseShellExecute = false;
			// CreateNoWindow only takes effect when UseShellExecute is off.
			info.CreateNoWindow = true;
			return info;
		}
	}
}
