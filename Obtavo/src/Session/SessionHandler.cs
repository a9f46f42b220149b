namespace Obtavo.Session
{
	/// <summary>
	/// Singleton created at start-up; nothing in this code asks it anything.
	/// </summary>
	public class SessionHandler
	{
		private static readonly SessionHandler instance = new SessionHandler();

		public static SessionHandler Instance()
		{
			return instance;
		}
	}
}
