using System;
using System.Web.Services;
using Obtavo.Auth;

namespace PSIDServer
{
	/// <summary>
	/// Authentication through the configured methods (AuthenticationHandler).
	/// </summary>
	[WebService(Namespace = "http://brirotro.com/ws/authentication")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	public class AuthenticationService : PSIDWebService
	{
		[WebMethod]
		public string[] GetMethods()
		{
			return AuthenticationHandler.Instance().GetMethods();
		}

		[WebMethod]
		public AuthenticationReply Authenticate(string method, string username, string password, string sessionId)
		{
			AuthenticationRequest request = new AuthenticationRequest();
			request.Username = username;
			request.Password = password;
			request.SessionId = sessionId;
			Obtavo.Auth.AuthenticationReply reply = AuthenticationHandler.Instance().Authenticate(method, request);

			AuthenticationReply answer = new AuthenticationReply();
			// Both enums name the same codes, so the code travels by name.
			answer.Code = (ReplyCode)Enum.Parse(typeof(ReplyCode), reply.Code.ToString());
			answer.ReplyMessage = reply.ReplyMessage;
			answer.Method = reply.Method ?? method;
			answer.SessionId = reply.SessionId;
			answer.Username = reply.Username ?? username;
			return answer;
		}
	}

	public enum ReplyCode
	{
		Accept,
		Reject,
		Challenge,
		RejectChallenge,
		Error
	}

	/// <summary>
	/// The reply as the web application's proxy reads it.
	/// </summary>
	public class AuthenticationReply
	{
		public ReplyCode Code { get; set; }

		public string ReplyMessage { get; set; }

		public string Method { get; set; }

		public string SessionId { get; set; }

		public string Username { get; set; }
	}
}
