namespace Obtavo.License
{
	/// <summary>
	/// Singleton created at start-up; nothing in this code asks it anything.
	/// </summary>
	public class LicenseHandler
	{
		private static readonly LicenseHandler instance = new LicenseHandler();

		public static LicenseHandler Instance()
		{
			return instance;
		}
	}
}
