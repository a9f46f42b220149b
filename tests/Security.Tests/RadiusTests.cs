/*
 * Starts the RADIUS server wrapper as a child process and checks its Access-Reject (3),
 * Access-Challenge (11) and Access-Accept (2) replies. It also checks that the client releases its
 * socket on timeout, and password hiding past one 16-byte block.
 */
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Obtavo.Radius.Protocol;
using Xunit;

namespace Security.Tests
{
	public class RadiusTests
	{
		private const string Secret = "testing123";
		private const int Port = 11812;

		private static RadiusPacket Request(string user, string password, string state)
		{
			RadiusPacket request = new RadiusPacket(1, 7);
			// Attribute 1 is User-Name; 24 is State, which carries the challenge's state back so
			// the server continues the same login.
			request.AddAttribute(new RadiusAttr(1, user, "UTF-8"));
			request.SetPassword(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(Secret), request.GetAuthenticator());
			if (state != null)
			{
				request.AddAttribute(new RadiusAttr(24, state, "UTF-8"));
			}
			return request;
		}

		private static RadiusPacket Send(RadiusPacket request)
		{
			RadiusPacket response = request.Send("127.0.0.1", Port, 3);
			Assert.Equal(request.GetIdentifier(), response.GetIdentifier());
			byte[] received = response.GetAuthenticator();
			// Recomputing with the request authenticator and shared secret must reproduce what the
			// server sent, showing the reply was built with the same secret.
			response.SetAuthenticator(request.GetAuthenticator(), Secret);
			Assert.Equal(received, response.GetAuthenticator());
			return response;
		}

		[Fact]
		public void PsidServerAnswersRejectChallengeAndAccept()
		{
			TestSite.Init();
			ProcessStartInfo start = new ProcessStartInfo("mono", "PsidWrapper.exe");
			start.WorkingDirectory = TestSite.Bin;
			start.UseShellExecute = false;
			using (Process server = Process.Start(start))
			{
				try
				{
					RadiusPacket reject = null;
					// Retries while the server starts up: the first 20 failures are swallowed, and
					// the 21st propagates and fails the test.
					for (int i = 0; reject == null; i++)
					{
						try
						{
							reject = Send(Request("carol", "wrong", null));
						}
						catch (RadiusException) when (i < 20)
						{
						}
					}
					Assert.Equal(3, reject.GetCode());

					RadiusPacket challenge = Send(Request("carol", "carol-pw", null));
					Assert.Equal(11, challenge.GetCode());
					Assert.NotNull(challenge.GetReplyMessage());

					using (UdpClient udp = new UdpClient())
					{
						// Ten zero bytes, shorter than the 20-byte RADIUS header; the accept that
						// follows shows the server keeps serving after it.
						udp.Send(new byte[10], 10, "127.0.0.1", Port);
					}
					RadiusPacket accept = Send(Request("carol", TestSite.LastCode("carol"), challenge.GetState()));
					Assert.Equal(2, accept.GetCode());
				}
				finally
				{
					server.Kill();
				}
			}
		}

		[Fact]
		public void SendClosesItsSocketWhenNoReplyArrives()
		{
			RadiusPacket request = Request("carol", "carol-pw", null);
			Assert.Throws<RadiusException>(() => request.Send("127.0.0.1", Port + 7, 1));
			// The first failed Send has already run once; the number of /proc/self/fd entries
			// (open descriptors, Linux only) must not grow on the second.
			int open = Directory.GetFiles("/proc/self/fd").Length;
			Assert.Throws<RadiusException>(() => request.Send("127.0.0.1", Port + 7, 1));
			Assert.Equal(open, Directory.GetFiles("/proc/self/fd").Length);
		}

		[Fact]
		public void PasswordOver16BytesSurvivesSetPasswordThenGetPassword()
		{
			// Twenty bytes span two 16-byte blocks of the hidden User-Password, so the second
			// block's chaining is exercised.
			RadiusPacket request = Request("carol", "twenty-byte-password", null);
			Assert.Equal("twenty-byte-password", request.GetPassword(Secret));
		}
	}
}
