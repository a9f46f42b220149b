namespace Obtavo.API.Authentication
{
	/// <summary>
	/// Values start at 1, so a reply whose Code was never set reads as 0, which matches no named
	/// member. Members carry explicit numbers, so renumbering or reordering them changes what any
	/// stored or compared integer value means. Challenge asks for more state-specific information,
	/// and RejectChallenge covers information that was given but insufficient.
	/// </summary>
	public enum AuthenticationReplyCode
	{
		/// <summary>
		/// Indicates that plugins should respond with this code if they accept the authentication request.
		/// </summary>
		Accept = 1,
		/// <summary>
		/// A code which indicates that the client should respond by returning additional state-specific
		/// information to the requesting plugins.
		/// </summary>
		Challenge = 2,

		/// <summary>
		/// A code which indicates that client provided state specific information which was insufficient
		/// to authenticate the client.
		/// </summary>
		RejectChallenge = 3,

		/// <summary>
		/// Indicates plugins should return this code if authentication has failed.
		/// </summary>
		Reject = 4,

		/// <summary>
		/// Indicates that an error occured when processing the request.
		/// </summary>
		Error = 5
	}

	/// <summary>
	/// A class representing an authentication request reply.
	/// </summary>
	public class AuthenticationReply : AuthenticationRequestReplyBase
	{
		/// <summary>
		/// Gets or sets the <see cref="AuthenticationReplyCode"/>.
		/// </summary>
		public AuthenticationReplyCode Code { get; set; }

		/// <summary>
		/// Gets or sets a reply message.
		/// </summary>
		public string ReplyMessage { get; set; }

		/// <summary>
		/// Gets or sets an audit message.
		/// </summary>
		public string AuditMessage { get; set; }
	}
}
