/*
 * Exposes the notification plugins as a web service. GetMethods lists their names, and Notify
 * sends a message and turns NotificationHandler's result into a NotificationReply with a code and
 * a readable message.
 */
using System.Web.Services;
using Obtavo.Notify;

namespace PSIDServer
{
	/// <summary>
	/// Notifications through the notification plugins (NotificationHandler).
	/// </summary>
	[WebService(Namespace = "http://brirotro.com/ws/notification")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	public class NotificationService : PSIDWebService
	{
		[WebMethod]
		public string[] GetMethods()
		{
			return NotificationHandler.Instance().GetMethods();
		}

		[WebMethod]
		public NotificationReply Notify(string method, string message, string to)
		{
			NotificationReply reply = new NotificationReply();
			// A null recipient becomes an empty string, which is passed to the plugin and also
			// echoed back in PreProcessTo.
			reply.PreProcessTo = to ?? "";
			switch (NotificationHandler.Instance().Notify(method, message, reply.PreProcessTo))
			{
				case NotificationHandler.Result.Sent:
					reply.Code = NotificationCode.OK;
					reply.Message = "Sent to " + reply.PreProcessTo + " using " + method + ".";
					break;
				case NotificationHandler.Result.Failed:
					reply.Code = NotificationCode.FAILED;
					reply.Message = method + " could not send to " + reply.PreProcessTo + ".";
					break;
				// Reached for UnknownMethod, the only other result, when no notification plugin
				// has the method's name.
				default:
					reply.Code = NotificationCode.UNKNOWN_METHOD;
					reply.Message = "Unknown notification method: " + method;
					break;
			}
			return reply;
		}
	}

	public enum NotificationCode
	{
		OK,
		FAILED,
		UNKNOWN_METHOD
	}

	/// <summary>
	/// The reply as the web application's proxy reads it.
	/// </summary>
	public class NotificationReply
	{
		public NotificationCode Code { get; set; }

		public string PreProcessTo { get; set; }

		public string Message { get; set; }
	}
}
