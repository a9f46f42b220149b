/*
 * Sends a notification through the notification plugin whose name equals the method. The plugin's
 * true or false answer becomes Sent or Failed, and UnknownMethod is returned when no plugin
 * matches. Both lookups go through PluginHandler, so the method names are the notification
 * plugins' names.
 */
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Obtavo.API.Notification;
using Obtavo.Plugin;

namespace Obtavo.Notify
{
	/// <summary>
	/// Hands notifications to the notification plugin named by the method.
	/// </summary>
	public class NotificationHandler
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly NotificationHandler instance = new NotificationHandler();

		public enum Result
		{
			Sent,
			Failed,
			UnknownMethod
		}

		public static NotificationHandler Instance()
		{
			return instance;
		}

		public string[] GetMethods()
		{
			return PluginHandler.Instance().GetNotificationPlugins().ConvertAll(p => p.Name).ToArray();
		}

		public Result Notify(string method, string text, string recipient)
		{
			INotificationPlugin plugin = PluginHandler.Instance().GetNotificationPlugin(method);
			if (plugin == null)
			{
				log.Warn("Unknown notification method: " + method);
				return Result.UnknownMethod;
			}
			// An exception thrown by the plugin is not caught here and reaches the caller.
			bool sent = plugin.Notify(text, recipient);
			log.Info("Notification to " + recipient + " using " + method + ", sent? " + sent);
			return sent ? Result.Sent : Result.Failed;
		}
	}
}
