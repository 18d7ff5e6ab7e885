/*
 * Drives the one running application shared through AppFixture. Controls are touched on the UI
 * thread via f.Ui, and AppFixture.WaitFor polls for expected states. The tests check the status
 * bar, the Basisinfo list, the log file, the TCP result server, the stored host list and the logon
 * dialog. They share that state: the results, selected host, identity and debug mode left by one
 * test are what the next test starts from. Job8_Close ends the application, so it must stay last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CatChecker.Library;
using CatChecker.Library.Log;
using CatChecker.ServicesLibrary;
using CatChecker.UserInterface;
using Xunit;

namespace CatChecker.Tests
{
	/// <summary>
	/// The jobs of DESIGN.md, one after the other on the one running program, each with the rules
	/// it rests on. Named JobN_ so that they run in that order.
	/// </summary>
	[Collection("App")]
	[TestCaseOrderer("CatChecker.Tests.ByNameOrderer", "CatChecker.Tests")]
	public class JobTests
	{
		/// <summary>
		/// Text of status item 1 when no test process runs; tests wait for it after start and after
		/// stopping.
		/// </summary>
		private const string Idle = "Kein externer Test Prozess aktiv";
		/// <summary>
		/// Today's log file under LoggerGlobals.LogPath, read by Job1_Start and by the LogSince
		/// checks.
		/// </summary>
		private static readonly string LogFile = LoggerGlobals.LogPath + "CatChecker_" + DateTime.Now.ToString("yyyy_MM_dd") + ".log";
		private readonly AppFixture f;
		private readonly TabControl tabs;

		public JobTests(AppFixture fixture) {
			f = fixture;
			tabs = f.dialog.getMainTab();
		}

		/// <summary>
		/// Searches the whole control tree below parent on the UI thread and returns null when no
		/// control has that name.
		/// </summary>
		private T Find<T>(Control parent, string name) where T : Control {
			return f.Ui(() => (T)parent.Controls.Find(name, true).FirstOrDefault());
		}

		/// <summary>
		/// Item 1 is the main status and item 2 the line with the TCP port and identity, as the
		/// tests below read them.
		/// </summary>
		private string Status(int item) {
			return f.Ui(() => f.dialog.Controls.OfType<StatusStrip>().First().Items[item].Text);
		}

		/// <summary>
		/// The Basisinfo tab page holds the plugin control as its first child, and the list sits
		/// inside that control.
		/// </summary>
		private ListView Results() {
			return f.Ui(() => tabs.TabPages["Basisinfo"].Controls[0].Controls.OfType<ListView>().First());
		}

		/// <summary>"name|state|value" of a test in the Basisinfo list, or null.</summary>
		private string Row(string id) {
			ListView list = Results();
			// Subitem 0 is the item text, so a row reads e.g. "meldet Fehler|error|kaputt": test
			// name, state, value.
			return f.Ui(() => list.Items[id] == null ? null
				: string.Join("|", list.Items[id].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
		}

		/// <summary>Clicks start and waits until all four tests are listed, the silent one only once the run is over.</summary>
		private void RunChecks() {
			f.Click(f.dialog.getBtuStartChecks());
			// Waits on the row count only, so callers read the rows directly afterwards.
			AppFixture.WaitFor(() => f.Ui(() => Results().Items.Count) == 4, "Prüflauf beendet", 20);
		}

		private static string LogSince(long offset) {
			// FileShare.ReadWrite lets the test open the log while the application may still be
			// appending to it. Reading from offset returns only the lines written since then.
			using (FileStream s = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				s.Seek(offset, SeekOrigin.Begin);
				return new StreamReader(s).ReadToEnd();
			}
		}

		[Fact]
		public void Job1_Start() {
			// The title must end in three dot-separated numbers, so the "{0}.{1}.{2}" of the
			// designer title has been filled in.
			Assert.Matches(@" \d+\.\d+\.\d+$", f.Ui(() => f.dialog.Text));
			Assert.Equal(new[] { "Basisinfo", "Programme" }, f.Ui(() => tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
			Assert.StartsWith("TCP-Server Port: " + App.getInstance().testTierServer.tcpPort + "; Aktuelle Remote-Identität: ", Status(2));
			// The idle text is set some time after start rather than at once, so this waits for
			// it.
			AppFixture.WaitFor(() => Status(1) == Idle, "Watchdog");
			// host15 comes first because the seeded hosts are listed newest first.
			// Job3_RemoteCheckKeepsRecentHosts builds on this list.
			Assert.Equal("host15", f.Ui(() => f.dialog.getCboRemoteHost().Items[0]));
			Assert.True(File.Exists(LogFile));
		}

		[Fact]
		public void Job1_StartWhenLogFolderCannotBeMade() {
			string dir = Path.Combine(Path.GetTempPath(), "catchecker-nolog");
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
			// A private copy of the built program, so the blocked log folder affects nothing else.
			Directory.CreateDirectory(dir);
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
				File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
			// A file stands where the log folder goes.
			File.WriteAllText(Path.Combine(dir, "Log"), "");
			// The program must not end within 5000 ms: still running means it came up despite the
			// log folder. A process that did end is reported with its exit code.
			using (Process p = Process.Start(new ProcessStartInfo("mono", "CatChecker.exe") { WorkingDirectory = dir, UseShellExecute = false })) {
				bool ended = p.WaitForExit(5000);
				if (!ended) p.Kill();
				Assert.False(ended, "Programm beendet mit " + (ended ? p.ExitCode : 0));
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Job1_ConfigSectionMissing() {
			// A missing section that is required leaves the parser uninitialized. A missing
			// optional section yields an initialized parser with no entries.
			Assert.False(new XMLConfParser("fehlt", true).initialized);
			XMLConfParser optional = new XMLConfParser("fehlt", false);
			Assert.True(optional.initialized);
			Assert.Empty(optional.getEntries());
		}

		[Fact]
		public void Job1_LogRotation() {
			DirectoryInfo dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "catchecker-rotation"));
			// 40 days back is past the 30-day limit, so that file goes. The 1-day file stays. The
			// Ereignisse_ file is just as old but falls outside the prefix pattern, so it stays
			// too.
			string old = Path.Combine(dir.FullName, "CatChecker_" + DateTime.Today.AddDays(-40).ToString("yyyy_MM_dd") + ".log");
			string recent = Path.Combine(dir.FullName, "CatChecker_" + DateTime.Today.AddDays(-1).ToString("yyyy_MM_dd") + ".log");
			string other = Path.Combine(dir.FullName, "Ereignisse_" + DateTime.Today.AddDays(-40).ToString("yyyy_MM_dd") + ".log");
			foreach (string file in new[] { old, recent, other }) File.WriteAllText(file, "");

			LoggerImpl.doLogRotation(dir, "CatChecker_", ".log", "yyyy_MM_dd", 30);

			Assert.False(File.Exists(old));
			Assert.True(File.Exists(recent));
			Assert.True(File.Exists(other));
			dir.Delete(true);
		}

		[Fact]
		public void Job2_LocalCheck() {
			Assert.True(f.Ui(() => f.dialog.getRdbHostLocal().Checked));
			RunChecks();
			Assert.Equal("meldet ok|ok|" + Environment.MachineName, Row("1"));
			Assert.Equal("meldet Fehler|error|kaputt", Row("2"));
			Assert.Equal("meldet nichts|error|kein Ergebnis", Row("3"));
			Assert.Equal("langsam auf slowhost|ok|schnell", Row("4"));
			Assert.Equal("Basisinfo (Fehler)", f.Ui(() => tabs.TabPages["Basisinfo"].Text));
		}

		[Fact]
		public void Job2_ResultLinesMalformedOrUnknown() {
			// Remembers the current log size so that only lines written during this test are
			// searched.
			long offset = new FileInfo(LogFile).Length;
			using (TcpClient client = new TcpClient("127.0.0.1", App.getInstance().testTierServer.tcpPort))
			using (StreamWriter w = new StreamWriter(client.GetStream())) {
				// Line one has the unknown state "fertig", line two an id with no configured test.
				// Both must be logged as discarded and stored as no result.
				w.Write("3;fertig;x\n99;ok;x\n");
			}
			AppFixture.WaitFor(() => LogSince(offset).Contains("verworfen: 3;fertig;x")
				&& LogSince(offset).Contains("verworfen: 99;ok;x"), "Fehlerzeilen im Log");
			Assert.Null(App.getInstance().testTierServer.getTestResultById(3));
			Assert.Null(App.getInstance().testTierServer.getTestResultById(99));
		}

		[Fact]
		public void Job3_HostBoxFilter() {
			ComboBox box = f.dialog.getCboRemoteHost();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			// Calls the protected key handlers by reflection, key down then key press as typing
			// would, and reports whether the box swallowed the character. Underscore and space are
			// refused; letters and the hyphen pass.
			Func<char, bool> rejected = c => f.Ui(() => {
				typeof(Control).GetMethod("OnKeyDown", flags).Invoke(box, new object[] { new KeyEventArgs(Keys.A) });
				KeyPressEventArgs e = new KeyPressEventArgs(c);
				typeof(Control).GetMethod("OnKeyPress", flags).Invoke(box, new object[] { e });
				return e.Handled;
			});
			Assert.True(rejected('_'));
			Assert.True(rejected(' '));
			Assert.False(rejected('a'));
			Assert.False(rejected('-'));
		}

		[Fact]
		public void Job3_RemoteCheckKeepsRecentHosts() {
			f.Ui(() => { f.dialog.getRdbRemoteHost().Checked = true; f.dialog.getCboRemoteHost().Text = "localhost"; });
			RunChecks();
			// Test 1 reports the host it ran on, here localhost instead of the machine name.
			Assert.Equal("meldet ok|ok|localhost", Row("1"));
			// Newest first, at most 15: the oldest seeded host (host1) is gone.
			Assert.Equal(new[] { "localhost" }.Concat(Enumerable.Range(2, 14).Reverse().Select(i => "host" + i)),
				RegistryService.getCheckedHostsList().Cast<string>());
		}

		[Fact]
		public void Job3_RemoteCheckWithoutHost() {
			f.Ui(() => { f.dialog.getRdbRemoteHost().Checked = true; f.dialog.getCboRemoteHost().Text = ""; });
			string tab = f.Ui(() => tabs.TabPages["Basisinfo"].Text);
			f.Click(f.dialog.getBtuStartChecks());
			Assert.Contains("Es wurde kein Hostname", f.CloseMessageBox());
			// No run: a run would set the tab to "(läuft)" before the click returns.
			Assert.Equal(tab, f.Ui(() => tabs.TabPages["Basisinfo"].Text));
		}

		[Fact]
		public void Job4_Stop() {
			f.Ui(() => { f.dialog.getRdbRemoteHost().Checked = true; f.dialog.getCboRemoteHost().Text = "slowhost"; });
			f.Click(f.dialog.getBtuStartChecks());
			// The stop button is enabled only while the slow test is running, so this waits until
			// there is something to stop.
			AppFixture.WaitFor(() => f.Ui(() => f.dialog.getBtuStopChecks().Enabled), "Prüfung läuft");
			f.Click(f.dialog.getBtuStopChecks());
			// After stopping, test 4 gets its "kein Ergebnis" row, and that brings the count to 4.
			AppFixture.WaitFor(() => Status(1) == Idle && f.Ui(() => Results().Items.Count) == 4, "Prüfung gestoppt");
			Assert.Equal("langsam auf slowhost|error|kein Ergebnis", Row("4"));
		}

		[Fact]
		public void Job5_DebugMode() {
			CheckBox debug = f.dialog.getChkDebugMode();
			// BeginInvoke rather than f.Ui: checking the box opens a message box that blocks the
			// UI thread until CloseMessageBox dismisses it. The box's text names the log folder.
			f.dialog.BeginInvoke(new Action(() => debug.Checked = true));
			Assert.Contains(LoggerGlobals.LogPath, f.CloseMessageBox());
			AppFixture.WaitFor(() => App.getInstance().testTierServer.debug, "Debug an");

			long offset = new FileInfo(LogFile).Length;
			f.Ui(() => f.dialog.getRdbHostLocal().Checked = true);
			RunChecks();
			// With debug on, each test process start is logged together with its program.
			Assert.Contains("Starte Test 1: /bin/bash", LogSince(offset));

			f.Ui(() => debug.Checked = false);
			// Checked without waiting: unchecking turns the server's debug flag off with no
			// message box to close.
			Assert.False(App.getInstance().testTierServer.debug);
		}

		[Fact]
		public void Job6_RemoteIdentity() {
			// accounts.txt holds a user name and a password separated by blanks or line breaks;
			// only the first two tokens are used.
			string[] account = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt"))
				.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			f.Click(Find<Button>(f.dialog, "btuChangeIdentity"));
			Form logon = null;
			AppFixture.WaitFor(() => (logon = App.getInstance().logonDialogController.getDialog()) != null && logon.Visible, "Anmeldedialog");
			Control user = Find<TextBox>(logon, "txtUser"), password = Find<TextBox>(logon, "txtPasswort");
			Button login = Find<Button>(logon, "btuChangeIdentity");

			// A wrong password must bring up an error message and leave the logon dialog open.
			f.Ui(() => { user.Text = account[0]; password.Text = "falsch"; });
			f.Click(login);
			Assert.Contains("Passwort falsch", f.CloseMessageBox());
			Assert.True(f.Ui(() => logon.Visible));

			f.Ui(() => password.Text = account[1]);
			f.Click(login);
			// Once login succeeds, the status shows the new identity, the logon dialog closes and
			// the main dialog is enabled again.
			AppFixture.WaitFor(() => Status(2).EndsWith("Aktuelle Remote-Identität: tester-adm"), "neue Identität");
			Assert.False(f.Ui(() => logon.Visible));
			Assert.True(f.Ui(() => f.dialog.Enabled));

			// The remote run connects with the new identity's password.
			f.Ui(() => { f.dialog.getRdbRemoteHost().Checked = true; f.dialog.getCboRemoteHost().Text = "localhost"; });
			RunChecks();
			Assert.Equal("meldet ok|ok|localhost", Row("1"));
		}

		[Fact]
		public void Job7_ProgrammeTab() {
			string output = Path.Combine(Path.GetTempPath(), "catchecker-exec.txt");
			File.Delete(output);
			// These variables are set in this process and passed on to the programs the tab
			// starts. The FILE button is expected to write the machine name and this value into
			// the file.
			Environment.SetEnvironmentVariable("CATTEST_FILE", output);
			Environment.SetEnvironmentVariable("CATTEST_VALUE", "wert42");
			f.Ui(() => { f.dialog.getRdbHostLocal().Checked = true; tabs.SelectedTab = tabs.TabPages["Exec"]; });
			AppFixture.WaitFor(() => Find<Button>(f.dialog, "btuExecMISSING") != null, "Knöpfe der Programme");

			f.Click(Find<Button>(f.dialog, "btuExecFILE"));
			AppFixture.WaitFor(() => File.Exists(output) && File.ReadAllText(output).Trim() != "", "Datei des Programms");
			Assert.Equal(Environment.MachineName + " wert42", File.ReadAllText(output).Trim());

			// A button whose program cannot run must show a message box beginning with "Fehler".
			f.Click(Find<Button>(f.dialog, "btuExecMISSING"));
			Assert.StartsWith("Fehler", f.CloseMessageBox());
		}

		[Fact]
		public void Job8_Close() {
			int port = App.getInstance().testTierServer.tcpPort;
			// Closed through BeginInvoke, so the UI thread itself runs Close and the closing
			// handlers.
			f.dialog.BeginInvoke(new Action(f.dialog.Close));
			AppFixture.WaitFor(() => f.dialog.IsDisposed, "Hauptfenster geschlossen");
			// A refused connection shows that closing stopped the TCP server. After that, the UI
			// thread must finish within 10000 ms.
			Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
			Assert.True(f.uiThread.Join(10000), "App.run() endet");
		}
	}
}
