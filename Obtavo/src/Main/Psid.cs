using System.Net;
using System.Net.Sockets;
using System.Reflection;
using log4net;
using Obtavo.Auth;
using Obtavo.Config3;
using Obtavo.Radius.Protocol;
using Obtavo.Util;
using AuthenticationReplyCode = Obtavo.API.Authentication.AuthenticationReplyCode;

namespace Psid.Main
{
	/// <summary>
	/// The PSID server: sets up the library, then answers RADIUS Access-Requests on the configured
	/// UDP port through the configured RADIUS method until the process ends.
	/// </summary>
	public class Psid
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static void Start()
		{
			SetUp.Init();
			SetUp.InitOBTAVO();

			Configuration3 conf = ConfigurationStatic.Instance();
			UdpClient udp = new UdpClient(conf.RadiusPort);
			log.Info("RADIUS on UDP port " + conf.RadiusPort + ", method: " + conf.RadiusMethod);
			while (true)
			{
				IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
				byte[] data = udp.Receive(ref remote);
				try
				{
					RadiusPacket request = RadiusPacket.Parse(data, data.Length);
					if (request.GetCode() != 1)
					{
						log.Warn("Not an Access-Request from " + remote + ": " + request);
						continue;
					}
					byte[] response = Answer(request, conf).GetBytes();
					udp.Send(response, response.Length, remote);
				}
				catch (RadiusException e)
				{
					log.Warn("Dropped a packet from " + remote + ": " + e.Message);
				}
			}
		}

		/// <summary>
		/// Accept gives Access-Accept, Challenge gives Access-Challenge with the session id as
		/// State, anything else Access-Reject; the reply message goes into Reply-Message.
		/// </summary>
		private static RadiusPacket Answer(RadiusPacket request, Configuration3 conf)
		{
			AuthenticationRequest authRequest = new AuthenticationRequest();
			authRequest.Username = request.GetUsername();
			authRequest.Password = request.GetPassword(conf.RadiusSecret);
			authRequest.SessionId = request.GetState();
			AuthenticationReply reply = AuthenticationHandler.Instance().Authenticate(conf.RadiusMethod, authRequest);

			int code = reply.Code == AuthenticationReplyCode.Accept ? 2
				: reply.Code == AuthenticationReplyCode.Challenge ? 11 : 3;
			RadiusPacket response = new RadiusPacket(code, request.GetIdentifier());
			if (code == 11 && reply.SessionId != null)
			{
				response.AddAttribute(new RadiusAttr(24, reply.SessionId, response.GetEncoding()));
			}
			if (reply.ReplyMessage != null)
			{
				response.AddAttribute(new RadiusAttr(18, reply.ReplyMessage, response.GetEncoding()));
			}
			response.SetAuthenticator(request.GetAuthenticator(), conf.RadiusSecret);
			return response;
		}
	}
}
