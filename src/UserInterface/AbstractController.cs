using System.Windows.Forms;

namespace CatChecker.UserInterface
{
	/// <summary>
	/// Base of the dialog controllers; App starts the program through one of them.
	/// </summary>
	public abstract class AbstractController
	{
		public App app = null;

		public virtual Form getDialog() {
			return null;
		}

		public virtual void setDialog(Form d) {
		}

		public virtual void show() {
		}

		public virtual void shutdown() {
		}
	}
}
