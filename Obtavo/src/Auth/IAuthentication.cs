namespace Obtavo.Auth
{
	/// <summary>
	/// An authentication method: answers a request with a reply.
	/// </summary>
	interface IAuthentication
	{
		AuthenticationReply Authenticate(AuthenticationRequest request);
	}

	public class AuthenticationRequest : Obtavo.API.Authentication.AuthenticationRequest
	{
	}

	public class AuthenticationReply : Obtavo.API.Authentication.AuthenticationReply
	{
	}
}
