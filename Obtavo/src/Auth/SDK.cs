/*
 * Adapts a named authentication plugin to the IAuthentication interface. The constructor looks up
 * the plugin once through PluginHandler, using the method's PluginName, and keeps it. Authenticate
 * copies the request into the plugin's request type, calls the plugin and copies the reply back
 * field by field. When no plugin was found, every call returns an Error reply without calling
 * anything.
 */
using System.Reflection;
using log4net;
using log4net.Config;
using Obtavo.API.Authentication;
using Obtavo.Config3;
using Obtavo.Plugin;

namespace Obtavo.Auth
{
	class SDK : IAuthentication
	{
		private static log4net.ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private Obtavo.API.Authentication.IAuthenticationPlugin plugin;
		private SDKMethod sdkMethod;

		public SDK(SDKMethod method)
		{
			sdkMethod = method;
			log.Debug("PluginName: " + sdkMethod.PluginName);

			// The lookup may yield null; Authenticate checks for that on each call instead of the
			// constructor failing.
			plugin = PluginHandler.Instance().GetAuthenticationPlugin(sdkMethod.PluginName);
			if (plugin != null) {
				log.Debug("Name: " + plugin.Name);
				log.Debug("Description: " + plugin.Description);
			}
		}
		
		public AuthenticationReply Authenticate(AuthenticationRequest request)
		{
			AuthenticationReply brirotroReply = new AuthenticationReply();

			if (plugin == null) {
				log.Warn("Unknown plugin, name: " + sdkMethod.PluginName);
				brirotroReply.Code = AuthenticationReplyCode.Error;
                brirotroReply.ReplyMessage = "BriroTro ID rejected user " + request.Username + ".";
				brirotroReply.AuditMessage = "Unknown plugin, name: " + sdkMethod.PluginName;
				return brirotroReply;
			}

			Obtavo.API.Authentication.AuthenticationRequest pluginRequest = new Obtavo.API.Authentication.AuthenticationRequest();
			pluginRequest.Username = request.Username;
			pluginRequest.Password = request.Password;
			pluginRequest.SessionId = request.SessionId;
			pluginRequest.Method = request.Method;

			Obtavo.API.Authentication.AuthenticationReply reply = plugin.Authenticate (pluginRequest);

			// Only code, audit and reply messages, session id, username and method carry over from
			// the plugin's reply.
			brirotroReply.Code = reply.Code;
			brirotroReply.AuditMessage = reply.AuditMessage;
			brirotroReply.ReplyMessage = reply.ReplyMessage;
			brirotroReply.SessionId = reply.SessionId;
			brirotroReply.Username = reply.Username;
			brirotroReply.Method = reply.Method;

			log.Debug ("Plugin returned: " + brirotroReply.Code);

			return brirotroReply;
		}
	}
}
