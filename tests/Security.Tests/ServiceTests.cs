/*
 * Checks the user, authentication and notification web services end to end, and the HOTP generator
 * directly. Users created here persist in the shared store, so each test that creates one uses its
 * own name. One-time codes are read back from the plugin outbox file.
 */
using System;
using System.Linq;
using Obtavo.Util;
using PsidWebApplication.PSIDAuthenticationService;
using PsidWebApplication.PSIDNotificationService;
using PsidWebApplication.PSIDUserService;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The web services, through the web application's own proxies, against the running site.
	/// </summary>
	public class ServiceTests
	{
		private const string Rfc4226Secret = "3132333435363738393031323334353637383930";

		public ServiceTests()
		{
			TestSite.Init();
		}

		[Fact]
		public void UserIsOfferedCreatedFoundLockedUnlockedAndDeleted()
		{
			UserService service = new UserService();
			// A name missing from the directory can be neither found nor created. Carol resolves
			// case-insensitively to the lowercase DN but has no stored user until Create.
			Assert.Null(service.GetStorageUser("nobody"));
			Assert.Null(service.Create("nobody"));
			Assert.Equal("uid=carol,ou=people,dc=example,dc=com", service.GetStorageUser("Carol").DistinguishedName);
			Assert.Null(service.Get("carol"));

			User user = service.Create("carol");
			Assert.NotEqual(0, user.CreateTime);
			Assert.Empty(user.Tokens);
			// Locked changes only the local object until Update stores it; each Get then reflects
			// the stored value.
			user.Locked = true;
			Assert.True(service.Update(user));
			Assert.True(service.Get("carol").Locked);
			user.Locked = false;
			service.Update(user);
			Assert.False(service.Get("carol").Locked);

			Assert.True(service.Delete(service.Get("carol")));
			Assert.Null(service.Get("carol"));
		}

		[Fact]
		public void TokensAreAddedByPlatformAndBySerialNumber()
		{
			UserService service = new UserService();
			service.Create("henry");
			// The returned provisioning data decrypts to the 32-byte token block; index 10 holds
			// the digit count, 8 here and 6 in LibraryTests.
			string popp = service.AddUserToken("henry", UserTokenPlatform.WindowsMobile, "WindowsMobile", 8);
			service.AddUserToken("henry", UserTokenPlatform.Java, "WindowsMobile_2", 6);
			byte[] block = CryptoUtils.Decrypt(Convert.FromBase64String(popp));
			Assert.Equal(32, block.Length);
			Assert.Equal(8, block[10]);

			Assert.True(service.AddUserTokenBySerialNumber("henry", "MTP-2001", true));
			Assert.False(service.AddUserTokenBySerialNumber("henry", "NO-SUCH", false));
			UserToken[] tokens = service.Get("henry").Tokens;
			// Tokens come back in the order they were added, and the one added by serial number
			// comes back as platform MTP.
			Assert.Equal(new[] { "WindowsMobile", "WindowsMobile_2", "MTP-2001" }, tokens.Select(t => t.Name));
			Assert.Equal(new[] { UserTokenPlatform.WindowsMobile, UserTokenPlatform.Java, UserTokenPlatform.MTP }, tokens.Select(t => t.Platform).ToArray());
		}

		[Fact]
		public void ResyncFindsTheCodeAheadAndAnswersFailedForAWrongOne()
		{
			UserService service = new UserService();
			service.Create("ivan");
			service.AddUserTokenBySerialNumber("ivan", "HW-1001", false);
			// 969429 is the counter 3 value in the HOTP list below. A wrong code fails, 969429
			// resyncs, and the same code a second time fails.
			Assert.StartsWith("Failed", service.ResyncToken("ivan", "HW-1001", "123456", 0));
			Assert.DoesNotContain("Failed", service.ResyncToken("ivan", "HW-1001", "969429", 0));
			Assert.StartsWith("Failed", service.ResyncToken("ivan", "HW-1001", "969429", 0));
		}

		[Fact]
		public void HotpGivesTheRfc4226TestValues()
		{
			byte[] secret = HOTP.FromHex(Rfc4226Secret);
			string[] expected = { "755224", "287082", "359152", "969429", "338314", "254676", "287922", "162583", "399871", "520489" };
			Assert.Equal(expected, Enumerable.Range(0, 10).Select(c => HOTP.Generate(secret, c, 6, false, 16)));
			// The fourth argument true appends a seventh digit to the six, giving 7552243 for
			// counter 0.
			Assert.Equal("7552243", HOTP.Generate(secret, 0, 6, true, 16));
		}

		[Fact]
		public void AuthenticationServiceAnswersThroughThePlugin()
		{
			AuthenticationService service = new AuthenticationService();
			Assert.Equal(new[] { "OTP" }, service.GetMethods());
			Assert.Equal(ReplyCode.Reject, service.Authenticate("OTP", "alice", "nope", null).Code);
			PsidWebApplication.PSIDAuthenticationService.AuthenticationReply challenge = service.Authenticate("OTP", "alice", "alice-pw", null);
			Assert.Equal(ReplyCode.Challenge, challenge.Code);
			Assert.Equal(ReplyCode.Accept, service.Authenticate("OTP", "alice", TestSite.LastCode("alice"), challenge.SessionId).Code);
			// An unknown method answers Error rather than Reject.
			Assert.Equal(ReplyCode.Error, service.Authenticate("Nope", "alice", "alice-pw", null).Code);
		}

		[Fact]
		public void NotificationServiceSendsOrAnswersUnknownMethod()
		{
			NotificationService service = new NotificationService();
			Assert.Contains("Outbox", service.GetMethods());
			NotificationReply reply = service.Notify("Outbox", "hi", "+4799999999");
			Assert.Equal(NotificationCode.OK, reply.Code);
			// PreProcessTo echoes this recipient unchanged.
			Assert.Equal("+4799999999", reply.PreProcessTo);
			Assert.Equal("+4799999999\thi", TestSite.LastOutboxLine());
			Assert.Equal(NotificationCode.UNKNOWN_METHOD, service.Notify("Pigeon", "hi", "x").Code);
		}
	}
}
