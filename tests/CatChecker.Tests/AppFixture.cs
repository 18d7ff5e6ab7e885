using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CatChecker.ServicesLibrary;
using CatChecker.UserInterface;
using CatChecker.UserInterface.Logon;
using CatChecker.UserInterface.Main;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CatChecker.Tests
{
	/// <summary>
	/// Starts the program once, as AppStart does, with the tests' own config.xml and 15 recently
	/// checked hosts (host15 newest ... host1 oldest).
	/// </summary>
	public class AppFixture : IDisposable
	{
		public readonly Thread uiThread;
		public readonly mainDialog dialog;
		private readonly ArrayList savedHosts = RegistryService.getCheckedHostsList();

		public AppFixture() {
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			File.Copy(Path.Combine(dir, "test-config.xml"), Path.Combine(dir, "config.xml"), true);
			RegistryService.setCheckedHostsList(new ArrayList(Enumerable.Range(1, 15).Reverse().Select(i => "host" + i).ToArray()));
			// Programs of the Programme tab start in "C:\Temp", which Mono takes as a relative path.
			Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "C:/Temp"));

			// Created here, before the UI thread: getInstance() is not safe against two threads.
			App app = App.getInstance();
			uiThread = new Thread(app.run);
			uiThread.SetApartmentState(ApartmentState.STA);
			uiThread.IsBackground = true;
			uiThread.Start();
			WaitFor(() => app.mainDialogController?.getDialog()?.Visible == true, "Hauptfenster", 20);
			dialog = (mainDialog)app.mainDialogController.getDialog();
			WaitFor(() => dialog.IsHandleCreated, "Fensterhandle");
		}

		/// <summary>Gives the user back the recently checked hosts of before the tests.</summary>
		public void Dispose() {
			RegistryService.setCheckedHostsList(savedHosts);
		}

		public static void WaitFor(Func<bool> condition, string what, int seconds = 10) {
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition() && DateTime.Now < end) {
				Thread.Sleep(100);
			}
			Assert.True(condition(), "Zeit abgelaufen: " + what);
		}

		public T Ui<T>(Func<T> f) {
			return (T)dialog.Invoke(f);
		}

		public void Ui(Action a) {
			dialog.Invoke(a);
		}

		/// <summary>
		/// Clicks without waiting, so that a message box the click shows cannot block the test.
		/// </summary>
		public void Click(Button button) {
			dialog.BeginInvoke(new Action(button.PerformClick));
		}

		/// <summary>
		/// Waits for a message box (a form other than the main and logon dialog), closes it and
		/// returns its caption and text.
		/// </summary>
		public string CloseMessageBox() {
			Form box = null;
			WaitFor(() => (box = Ui(() => Application.OpenForms.Cast<Form>()
				.FirstOrDefault(f => !(f is mainDialog) && !(f is logonDialog) && f.Visible))) != null, "Meldung");
			string text = box.Text + ": " + box.GetType().GetField("msgbox_text",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(box);
			box.Invoke(new Action(box.Close));
			return text;
		}
	}

	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppFixture> { }

	/// <summary>
	/// Runs the tests in the order of their names, so that closing the program (Job8) comes last.
	/// </summary>
	public class ByNameOrderer : ITestCaseOrderer
	{
		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase {
			return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
		}
	}
}
