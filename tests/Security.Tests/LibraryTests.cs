/*
 * Exercises the server library in-process against the test install: authentication through the
 * configured plugin, plugin and notification lookup by name, stored token secrets and the
 * provisioning block. The tests read shared files such as the plugin outbox and the audit event
 * log. Their assertions therefore take the last matching entry rather than a fixed one, and
 * results depend on what earlier calls wrote.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Obtavo.API.Authentication;
using Obtavo.Auth;
using Obtavo.Config3;
using Obtavo.Notify;
using Obtavo.Plugin;
using Obtavo.Storage;
using Obtavo.Util;
using Xunit;
using AuthenticationReply = Obtavo.Auth.AuthenticationReply;
using AuthenticationRequest = Obtavo.Auth.AuthenticationRequest;

namespace Security.Tests
{
	public class LibraryTests
	{
		public LibraryTests()
		{
			// Calling the empty Init runs TestSite's static constructor, which points the
			// configuration at the test bin folder before any library singleton is used.
			TestSite.Init();
		}

		/// <summary>
		/// A null sessionId starts a login; passing the SessionId of a Challenge reply continues
		/// it, with the one-time code as the password.
		/// </summary>
		private static AuthenticationReply Login(string method, string user, string password, string sessionId)
		{
			AuthenticationRequest request = new AuthenticationRequest();
			request.Username = user;
			request.Password = password;
			request.SessionId = sessionId;
			return AuthenticationHandler.Instance().Authenticate(method, request);
		}

		[Fact]
		public void SdkWithUnknownPluginAnswersErrorNamingThePlugin()
		{
			SDKMethod method = new SDKMethod();
			method.Name = "Broken";
			method.PluginName = "NoSuchPlugin";
			AuthenticationRequest request = new AuthenticationRequest();
			request.Username = "alice";
			AuthenticationReply reply = new SDK(method).Authenticate(request);
			Assert.Equal(AuthenticationReplyCode.Error, reply.Code);
			Assert.Contains("NoSuchPlugin", reply.AuditMessage);
		}

		[Fact]
		public void UnknownMethodAnswersErrorAndWritesEvent4()
		{
			// The assertions read the newest audit entry, so this expects the failed method lookup
			// itself to be logged as instance 4 with the user name in its message.
			AuthenticationReply reply = Login("NoSuchMethod", "erin", "x", null);
			Assert.Equal(AuthenticationReplyCode.Error, reply.Code);
			EventLogEntry last = new EventLog(AuthenticationHandler.AuditLogName).Entries.Cast<EventLogEntry>().Last();
			Assert.Equal(4, last.InstanceId);
			Assert.Contains("erin", last.Message);
		}

		[Fact]
		public void PluginRejectsChallengesThenAcceptsTheCodeFromTheOutbox()
		{
			Assert.Equal(new[] { "OTP" }, AuthenticationHandler.Instance().GetMethods());
			Assert.Equal(AuthenticationReplyCode.Reject, Login("OTP", "bob", "wrong", null).Code);

			AuthenticationReply challenge = Login("OTP", "bob", "bob-pw", null);
			Assert.Equal(AuthenticationReplyCode.Challenge, challenge.Code);
			string code = TestSite.LastCode("bob");
			// Appending a digit gives a seven-character code that can't equal the six-digit one.
			// The plugin answers RejectChallenge and keeps the session, so the correct code still
			// succeeds next.
			Assert.Equal(AuthenticationReplyCode.RejectChallenge, Login("OTP", "bob", code + "9", challenge.SessionId).Code);
			Assert.Equal(AuthenticationReplyCode.Accept, Login("OTP", "bob", code, challenge.SessionId).Code);
			Assert.Equal(1, new EventLog(AuthenticationHandler.AuditLogName).Entries.Cast<EventLogEntry>().Last().InstanceId);
		}

		[Fact]
		public void PluginHandlerFindsEachPluginByName()
		{
			Assert.NotNull(PluginHandler.Instance().GetAuthenticationPlugin("PasswordOTP"));
			Assert.NotNull(PluginHandler.Instance().GetNotificationPlugin("Outbox"));
			Assert.Equal("CsvTokens", PluginHandler.Instance().GetOATHTokenPlugins().Single().Name);
			// Outbox is found as a notification plugin but not as an authentication plugin, so
			// lookup by name is per plugin kind.
			Assert.Null(PluginHandler.Instance().GetAuthenticationPlugin("Outbox"));
		}

		[Fact]
		public void NotifyWritesToTheOutboxOrAnswersUnknownMethod()
		{
			Assert.Equal(NotificationHandler.Result.Sent, NotificationHandler.Instance().Notify("Outbox", "hello there", "+4712345678"));
			// The outbox line is recipient, a tab, then text, the reverse of Notify's argument
			// order.
			Assert.Equal("+4712345678\thello there", TestSite.LastOutboxLine());
			Assert.Equal(NotificationHandler.Result.UnknownMethod, NotificationHandler.Instance().Notify("Pigeon", "x", "y"));
		}

		[Fact]
		public void TokenSecretIsStoredEncryptedAndReadsBack()
		{
			OATHSettings token = new OATHSettings();
			token.Secret = "3132333435363738393031323334353637383930";
			OATHSettings stored = Clone(token);
			Assert.Equal("3132333435363738393031323334353637383930", stored.Secret);
			string field = (string)typeof(OATHSettings).GetField("secret", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(stored);
			// The private field must not hold the hex text, yet the property still returns it
			// after a serialization round trip.
			Assert.DoesNotContain("3132", field);
		}

		private static T Clone<T>(T value)
		{
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			var stream = new System.IO.MemoryStream();
			// The stream is rewound to 0 before reading back; the cloned type must be serializable
			// for BinaryFormatter.
			formatter.Serialize(stream, value);
			stream.Position = 0;
			return (T)formatter.Deserialize(stream);
		}

		[Fact]
		public void ProvisioningDataDecryptsToTheTokenBlock()
		{
			byte[] seed = Enumerable.Range(1, 20).Select(i => (byte)i).ToArray();
			// With seed bytes 1 to 20, the 48-byte data decrypts to a 32-byte block. The 16 and 6
			// arguments sit at indexes 9 and 10, and the 20 seed bytes fill indexes 12 to 31.
			byte[] data = Convert.FromBase64String(CryptoUtils.CreatePOPPData(seed, 0x0102, 16, 6, true));
			Assert.Equal(48, data.Length);
			byte[] block = CryptoUtils.Decrypt(data);
			Assert.Equal(32, block.Length);
			Assert.Equal(new byte[] { 1, 2, 1, 0, 0, 0, 0, 0, 0, 16, 6, 1 }, block.Take(12).ToArray());
			Assert.Equal(seed, block.Skip(12).ToArray());
		}
	}
}
