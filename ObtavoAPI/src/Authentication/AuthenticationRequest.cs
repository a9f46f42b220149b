namespace Obtavo.API.Authentication
{
	/// <summary>
	/// A class representing an authentication request.
	/// </summary>
	public class AuthenticationRequest : AuthenticationRequestReplyBase
	{
	}
}
