// Stand-in for a third-party authentication plugin; also ObtavoAPI's example.
// Checks a password from users.txt beside the assembly ("username:password" per line), then
// challenges for a one-time code that it writes to the outbox (see OutboxNotificationPlugin).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;
using Obtavo.API.Authentication;

namespace Stubs.Plugins
{
	public class PasswordOTPPlugin : IAuthenticationPlugin
	{
		private class Pending
		{
			public string Username;
			public string Code;
		}

		private static readonly ConcurrentDictionary<string, Pending> sessions = new ConcurrentDictionary<string, Pending>();

		public string Name { get { return "PasswordOTP"; } }

		public string Description { get { return "Password from users.txt, then a one-time code sent to the outbox."; } }

		public AuthenticationReply Authenticate(AuthenticationRequest request)
		{
			AuthenticationReply reply = new AuthenticationReply();
			reply.Username = request.Username;
			reply.Method = request.Method;
			reply.SessionId = request.SessionId;

			if (!string.IsNullOrEmpty(request.SessionId))
			{
				Pending pending;
				if (!sessions.TryGetValue(request.SessionId, out pending))
				{
					reply.Code = AuthenticationReplyCode.Reject;
					reply.AuditMessage = "Unknown or expired session.";
				}
				else if (request.Password == pending.Code)
				{
					sessions.TryRemove(request.SessionId, out pending);
					reply.Code = AuthenticationReplyCode.Accept;
					reply.AuditMessage = "One-time code accepted for " + pending.Username + ".";
				}
				else
				{
					reply.Code = AuthenticationReplyCode.RejectChallenge;
					reply.AuditMessage = "Wrong one-time code for " + pending.Username + ".";
				}
				return reply;
			}

			string password = FindPassword(request.Username);
			if (password == null)
			{
				reply.Code = AuthenticationReplyCode.Reject;
				reply.AuditMessage = "Unknown user.";
				return reply;
			}
			if (password != request.Password)
			{
				reply.Code = AuthenticationReplyCode.Reject;
				reply.AuditMessage = "Wrong password.";
				return reply;
			}

			Pending session = new Pending { Username = request.Username, Code = NewCode() };
			reply.SessionId = Guid.NewGuid().ToString("N");
			sessions[reply.SessionId] = session;
			OutboxNotificationPlugin.Append(request.Username, "One-time code: " + session.Code);
			reply.Code = AuthenticationReplyCode.Challenge;
			reply.ReplyMessage = "Enter the one-time code sent to you.";
			reply.AuditMessage = "Password accepted, one-time code sent.";
			return reply;
		}

		private static string FindPassword(string username)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(PasswordOTPPlugin).Assembly.Location), "users.txt");
			foreach (string line in File.ReadAllLines(path))
			{
				int colon = line.IndexOf(':');
				if (colon > 0 && string.Equals(line.Substring(0, colon), username, StringComparison.OrdinalIgnoreCase))
					return line.Substring(colon + 1);
			}
			return null;
		}

		private static string NewCode()
		{
			byte[] bytes = new byte[4];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
				rng.GetBytes(bytes);
			return (BitConverter.ToUInt32(bytes, 0) % 1000000).ToString("D6");
		}
	}
}
