namespace CatChecker.Library.StateViewer
{
	/// <summary>
	/// State of a plugin and of a single test result.
	/// </summary>
	public enum state
	{
		ok,
		working,
		error
	}
}
