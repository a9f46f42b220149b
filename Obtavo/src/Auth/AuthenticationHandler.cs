/*
 * Routes each authentication request to the method named in it and records the outcome. The single
 * instance is built lazily under a lock. Its constructor reads the configured SDK methods once and
 * wraps each in an SDK object keyed by name. Authenticate looks the method up and answers with an
 * Error reply when the name is null or unknown. It then logs and audits every reply before
 * returning it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using log4net;
using Obtavo.API.Authentication;
using Obtavo.Config3;

namespace Obtavo.Auth
{
	/// <summary>
	/// Answers authentication requests through the configured methods and writes each answer to
	/// the audit event log.
	/// </summary>
	public class AuthenticationHandler
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static AuthenticationHandler instance;
		private static readonly object sync = new object();

		/// <summary>
		/// When the source is missing, Audit creates it under this log, then writes every entry
		/// through the source.
		/// </summary>
		public const string AuditLogName = "BriroTroID_AuditLog";
		public const string AuditSource = "BriroTroID";

		/// <summary>
		/// Maps a method name to its handler; methodNames keeps the configured order for
		/// GetMethods, because dictionary order is not guaranteed.
		/// </summary>
		private Dictionary<string, IAuthentication> methods = new Dictionary<string, IAuthentication>();
		private List<string> methodNames = new List<string>();

		public static AuthenticationHandler Instance()
		{
			lock (sync)
			{
				if (instance == null)
				{
					instance = new AuthenticationHandler();
				}
				return instance;
			}
		}

		private AuthenticationHandler()
		{
			// A configuration without SDKMethods yields an empty array, so no method is known and
			// every Authenticate call gets an Error reply.
			foreach (SDKMethod method in ConfigurationStatic.Instance().SDKMethods ?? new SDKMethod[0])
			{
				log.Info("Authentication method: " + method.Name + ", plugin: " + method.PluginName);
				methods[method.Name] = new SDK(method);
				methodNames.Add(method.Name);
			}
		}

		public string[] GetMethods()
		{
			return methodNames.ToArray();
		}

		public AuthenticationReply Authenticate(string method, AuthenticationRequest request)
		{
			AuthenticationReply reply;
			IAuthentication authentication;
			if (method != null && methods.TryGetValue(method, out authentication))
			{
				// The request is stamped with the resolved method name before the handler sees it.
				request.Method = method;
				reply = authentication.Authenticate(request);
			}
			else
			{
				// A null or unknown method gets an Error reply whose message names only the user,
				// while the cause goes to AuditMessage; it is still logged and audited below.
				reply = new AuthenticationReply();
				reply.Code = AuthenticationReplyCode.Error;
				reply.ReplyMessage = "BriroTro ID rejected user " + request.Username + ".";
				reply.AuditMessage = "Unknown authentication method: " + method;
			}
			log.Info("User: " + request.Username + ", method: " + method + ", code: " + reply.Code + ", audit: " + reply.AuditMessage);
			Audit(request.Username, method, reply);
			return reply;
		}

		/// <summary>
		/// Event ids: 1 Accept, 2 Reject or RejectChallenge, 3 Challenge, 4 Error.
		/// </summary>
		private void Audit(string username, string method, AuthenticationReply reply)
		{
			int eventId;
			EventLogEntryType type = EventLogEntryType.FailureAudit;
			// FailureAudit stays the type for Reject and RejectChallenge; any code not listed,
			// such as Error, falls to event id 4 of type Error.
			switch (reply.Code)
			{
				case AuthenticationReplyCode.Accept:
					eventId = 1;
					type = EventLogEntryType.SuccessAudit;
					break;
				case AuthenticationReplyCode.Reject:
				case AuthenticationReplyCode.RejectChallenge:
					eventId = 2;
					break;
				case AuthenticationReplyCode.Challenge:
					eventId = 3;
					type = EventLogEntryType.Information;
					break;
				default:
					eventId = 4;
					type = EventLogEntryType.Error;
					break;
			}
			// Creating an event source usually needs administrative rights; any failure here is
			// logged and swallowed, so the reply still reaches the caller.
			try
			{
				if (!EventLog.SourceExists(AuditSource))
				{
					EventLog.CreateEventSource(AuditSource, AuditLogName);
				}
				EventLog.WriteEntry(AuditSource, "User: " + username + "\nMethod: " + method + "\nCode: " + reply.Code
					+ "\nAudit: " + reply.AuditMessage, type, eventId);
			}
			catch (Exception e)
			{
				log.Error("Could not write the audit event", e);
			}
		}
	}
}
