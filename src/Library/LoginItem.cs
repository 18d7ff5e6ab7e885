namespace CatChecker.Library
{
	/// <summary>
	/// The identity used for remote checks.
	/// </summary>
	public class LoginItem
	{
		public string user;
		public string pass;
		public string domain;
	}
}
