using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CatChecker.Library.Log;
using CatChecker.Library.StateViewer;
using CatChecker.TestLibrary;

namespace CatChecker.TestTier
{
	/// <summary>
	/// Starts one process per configured test and receives their results on a TCP listener on the
	/// loopback address. Each process sends lines "id;state;value".
	/// </summary>
	public class TestTierServer
	{
		private readonly ILogger logger = LoggerFactory.getInstance(typeof(TestTierServer));
		private readonly TestTierBuilder _builder;
		private readonly TcpListener _listener;
		private readonly List<Process> _processes = new List<Process>();
		private readonly List<TestResultListener> _listeners = new List<TestResultListener>();
		private readonly Dictionary<int, TestResult> _results = new Dictionary<int, TestResult>();
		private readonly Dictionary<int, TestTierConfigurationEntry> _currentTests = new Dictionary<int, TestTierConfigurationEntry>();

		public TestSetup testSetup;
		public readonly int tcpPort;

		/// <summary>
		/// While true, each command line and each received line goes into the log.
		/// </summary>
		public bool debug
		{
			get { return logger.PrintDebugMessages; }
			set { logger.PrintDebugMessages = value; }
		}

		public TestTierServer(TestTierBuilder builder, TestSetup setup) {
			_builder = builder;
			testSetup = setup;
			_listener = new TcpListener(IPAddress.Loopback, 0);
			_listener.Start();
			tcpPort = ((IPEndPoint)_listener.LocalEndpoint).Port;
			logger.info("TCP-Server lauscht auf Port " + tcpPort);
			Thread acceptThread = new Thread(acceptClients);
			acceptThread.IsBackground = true;
			acceptThread.Start();
		}

		private void acceptClients() {
			try
			{
				while (true) {
					TcpClient client = _listener.AcceptTcpClient();
					Thread clientThread = new Thread(() => readClient(client));
					clientThread.IsBackground = true;
					clientThread.Start();
				}
			}
			catch (SocketException)
			{
				// The listener was stopped by shutdown().
			}
		}

		private void readClient(TcpClient client) {
			try
			{
				using (client)
				using (StreamReader reader = new StreamReader(client.GetStream())) {
					string line;
					while ((line = reader.ReadLine()) != null) {
						receiveLine(line);
					}
				}
			}
			catch (IOException ex)
			{
				logger.error("Verbindung eines Test Prozesses abgebrochen: " + ex.Message);
			}
		}

		private void receiveLine(string line) {
			logger.debug("Empfangen: " + line);
			string[] parts = line.Trim().Split(new char[] { ';' }, 3);
			TestResult result = new TestResult();
			if (parts.Length != 3 || !int.TryParse(parts[0], out result.id)
				|| !Enum.TryParse(parts[1], true, out result.state) || !Enum.IsDefined(typeof(state), result.state)) {
				logger.error("Ungültige Ergebniszeile verworfen: " + line);
				return;
			}
			result.value = parts[2];
			List<TestResultListener> listeners;
			lock (_results) {
				if (!_currentTests.ContainsKey(result.id)) {
					logger.error("Ergebnis für unbekannten Test verworfen: " + line);
					return;
				}
				_results[result.id] = result;
				listeners = new List<TestResultListener>(_listeners);
			}
			foreach (TestResultListener listener in listeners) {
				listener.testResultReceived(result);
			}
		}

		/// <summary>
		/// Starts the configured tests against testSetup and returns at once.
		/// </summary>
		public void run() {
			lock (_results) {
				_results.Clear();
				_currentTests.Clear();
				foreach (TestTierConfigurationEntry test in _builder.configuration.entries) {
					_currentTests[test.id] = test;
				}
			}
			foreach (TestTierConfigurationEntry test in _builder.configuration.entries) {
				ProcessStartInfo info = _builder.buildProcess(test, testSetup);
				logger.debug("Starte Test " + test.id + ": " + info.FileName + " " + info.Arguments);
				try
				{
					Process process = Process.Start(info);
					lock (_processes) {
						_processes.Add(process);
					}
				}
				catch (Exception ex)
				{
					logger.error("Test " + test.id + " (" + test.name + ") konnte nicht gestartet werden: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Counts the processes that this call has not yet seen ended, so that a run that ends
		/// between two calls is still counted once.
		/// </summary>
		public int getRunningTestProzessCount() {
			lock (_processes) {
				int count = _processes.Count;
				_processes.RemoveAll(process => process.HasExited);
				return count;
			}
		}

		public void stopRunningTests() {
			lock (_processes) {
				foreach (Process process in _processes) {
					if (!process.HasExited) {
						process.Kill();
					}
				}
			}
		}

		public void shutdown() {
			stopRunningTests();
			_listener.Stop();
		}

		public void registerTestResultListener(ref TestResultListener listener) {
			lock (_results) {
				_listeners.Add(listener);
			}
		}

		/// <summary>
		/// The test of the current run with this id, or null.
		/// </summary>
		public TestTierConfigurationEntry getTestConfigurationById(int id) {
			lock (_results) {
				TestTierConfigurationEntry test;
				return _currentTests.TryGetValue(id, out test) ? test : null;
			}
		}

		/// <summary>
		/// The result of the current run for this id, or null.
		/// </summary>
		public TestResult getTestResultById(int id) {
			lock (_results) {
				TestResult result;
				return _results.TryGetValue(id, out result) ? result : null;
			}
		}
	}
}
