using Obtavo.API.Base;

namespace Obtavo.API.Authentication
{
	/// <summary>
	/// Specifies the interface for the authentication plugin.
	/// </summary>
	public interface IAuthenticationPlugin : IPlugin
	{
		/// <summary>
		/// Authenticates the request and generate an <see cref="AuthenticationReply"/>.
		/// </summary>
		/// <param name="request">The <see cref="AuthenticationRequest"/>.</param>
		/// <returns>An <see cref="AuthenticationReply"/>.</returns>
		AuthenticationReply Authenticate(AuthenticationRequest request);
	}	
}
