namespace Obtavo.Storage
{
	/// <summary>
	/// A user storage that is also a directory, so it can list its naming contexts.
	/// </summary>
	public abstract class DirectoryUserStorage : UserStorage
	{
		/// <summary>
		/// Retrieve a list of Naming Contexts.
		/// </summary>
		public abstract string[] GetNamingContexts();
	}
}
