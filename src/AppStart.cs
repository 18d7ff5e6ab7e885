/*
 * Entry point: enables visual styles, then hands control to the App singleton's run.
 */
using System;
using System.Windows.Forms;

namespace CatChecker
{
    static class AppStart
	{
		[STAThread]
		public static void Main() {
			Application.EnableVisualStyles();

			CatChecker.UserInterface.App app = CatChecker.UserInterface.App.getInstance();
			app.run();
		}

	}
}
