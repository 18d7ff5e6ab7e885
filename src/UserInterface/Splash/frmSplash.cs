/*
 * Shows the logo in a borderless, centred window sized to the image, and closes the window two
 * seconds after it first appears.
 */
using System;
using System.Windows.Forms;

namespace CatChecker.UserInterface.Splash
{
	/// <summary>
	/// Borderless start screen with the logo; it closes itself after about two seconds.
	/// </summary>
	public class frmSplash : Form
	{
		private PictureBox picLogo;
		private Timer tmrClose;

		public frmSplash()
		{
			picLogo = new PictureBox();
			picLogo.Image = global::CatChecker.Properties.Resources.epos_Logo;
			picLogo.Dock = DockStyle.Fill;
			picLogo.SizeMode = PictureBoxSizeMode.CenterImage;

			tmrClose = new Timer();
			tmrClose.Interval = 2000;
			tmrClose.Tick += tmrClose_Tick;

			Controls.Add(picLogo);
			ClientSize = picLogo.Image.Size;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			// The timer starts on Shown rather than in the constructor, so the two seconds count
			// from when the window is displayed.
			Shown += (s, e) => tmrClose.Start();
		}

		private void tmrClose_Tick(object sender, EventArgs e)
		{
			// Disposed before Close so that it cannot tick again while the form is closing.
			tmrClose.Dispose();
			Close();
		}
	}
}
