namespace Obtavo.API.Authentication
{
	/// <summary>
	/// What an authentication request and its reply both carry.
	/// </summary>
	public class AuthenticationRequestReplyBase
	{
		/// <summary>
		/// Gets or sets the user name.
		/// </summary>
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the password, or the one-time code that answers a challenge.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the session id that ties a challenge to its answer.
		/// </summary>
		public string SessionId { get; set; }

		/// <summary>
		/// Gets or sets the name of the authentication method.
		/// </summary>
		public string Method { get; set; }
	}
}
