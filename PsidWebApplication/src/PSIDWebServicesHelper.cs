using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using PsidWebApplication.PSIDUserService;
using log4net;
using System.Diagnostics;
using System.Net;
using System.IO;
using Obtavo.Util;

namespace PsidWebApplication
{
    /// <summary>
    /// PSIDWebServices
    /// - access point to all the PSID web services
    /// - connects to the web services via web config file set to the url of the deployment like http://telnet:8080/PSIDServer/UserService.asmx
    /// - manages credential, so credential are set one and can be used by all subclasses (UserService, AuthenticationService, NotificationService)
    /// </summary>
    public class PSIDWebServicesHelper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs SetUp.Init once per application domain, before the first helper is created.
        /// </summary>
        static PSIDWebServicesHelper()
        {
            SetUp.Init();
        }



        /// <summary>
        /// Manages the basic setup of all PSIC web services
        /// </summary>
        public PSIDWebServicesHelper()
        {
            log.Debug("Starting...");

            // Check which credentials to use for web services authentication
            String name = System.Configuration.ConfigurationManager.AppSettings["PSID_WS_USERNAME"];
            String passwd = System.Configuration.ConfigurationManager.AppSettings["PSID_WS_PASSWORD"];
            String domain = System.Configuration.ConfigurationManager.AppSettings["PSID_WS_DOMAIN"];

            // A credential is built only when both username and password are non-empty. A username
            // on its own is ignored.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(passwd))
            {
                networkCredential = new NetworkCredential(name, passwd);
                log.Debug("username: " + name + ", password.len: " + passwd.Length);
            }
            // The domain applies only on top of a credential. A domain on its own has no effect.
            if (networkCredential != null && !string.IsNullOrEmpty(domain))
            {
                log.Debug("domain: " + domain);
                networkCredential.Domain = domain;
            }
            if (networkCredential == null)
            {
                log.Debug("No credentials configured. Using default credentials.");
            }
        }

        /// <summary>
        /// Set once in the constructor and shared by every service this instance creates. Each page
        /// builds its own helper.
        /// </summary>
        private NetworkCredential networkCredential;

        
        /// <summary>
        /// return an initialized user service
        /// </summary>
        public UserService GetUserService()
        {
            // Every call returns a new proxy. Callers dispose it with using.
            UserService wsUser = new UserService();
            if (networkCredential == null)
            {
                wsUser.UseDefaultCredentials = true;
            }
            else
            {
                wsUser.Credentials = networkCredential;
            }
            return wsUser;
        }

        /// <summary>
        /// return an initialized authentication service
        /// </summary>
        public PsidWebApplication.PSIDAuthenticationService.AuthenticationService GetAuthenticationService()
        {
            PsidWebApplication.PSIDAuthenticationService.AuthenticationService auth = new PSIDAuthenticationService.AuthenticationService();

            if (networkCredential == null)
            {
                auth.UseDefaultCredentials = true;
            }
            else
            {
                auth.Credentials = networkCredential;
            }
            return auth;
        }
        
        /// <summary>
        /// return an initialized notification service
        /// </summary>
        public PsidWebApplication.PSIDNotificationService.NotificationService GetNotificationService()
        {
            PsidWebApplication.PSIDNotificationService.NotificationService noti = new PSIDNotificationService.NotificationService();

            if (networkCredential == null)
            {
                // Setting this through the proxy's own setter marks the choice as explicit, so a
                // later Url change does not reset it.
                noti.UseDefaultCredentials = true;
            }
            else
            {
                noti.Credentials = networkCredential;
            }
            return noti;
        }


        private string binPath;
        /// <summary>
        /// The path is cached per helper instance. A null result is looked up again on the next
        /// call.
        /// </summary>
        public string GetPSIDBinPathFromAppSettings()
        {
            if (binPath == null)
            {
                binPath = SetUp.GetOBTAVOBinPathFromAppSettings();
                log.Debug("Path: " + binPath);
            }
            return binPath;
        }
    }
}
