/*
 * Starts the process. Init reads three app settings, starts log4net logging under the binary
 * folder and records that folder in the configuration class. It then loads the configuration and
 * logs its revision, version and location. InitOBTAVO separately touches the license, security,
 * authentication, notification and session handler singletons in that order. The remaining methods
 * read the app settings, each with a fallback.
 */
using System;
using System.Reflection;
using System.Configuration;

using log4net;
using log4net.Config;

using Obtavo.Config3;
using Obtavo.License;
using Obtavo.Log;
using Obtavo.Notify;
using Obtavo.Plugin;
using Obtavo.Session;

namespace Obtavo.Util
{
	public class SetUp
	{
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void Init()
        {
            // Get the path to this library
            String binPath = GetOBTAVOBinPathFromAppSettings();
            bool debug = GetDebugFromAppSettings();
            String logFile = GetRelativeLogFileFromAppSettings();

            // Start Log
            StartLogging(binPath + logFile, debug);
            // Set Bin Directory
            SetBinDirectory(binPath);

            log.Info("************** S T A R T **************");
            Assembly assembly = Assembly.GetExecutingAssembly();
            log.Info("Name: " + assembly.GetName());

            // The configuration instance is fetched only after the bin directory has been set.
            Configuration3 conf = ConfigurationStatic.Instance();
            log.Info("Configuration Revision: " + conf.Revision);

            log.Debug("Configuration Version: " + conf.Version);
            log.Debug("Configuration Location: " + Configuration3.RetrieveBinDirectory());
            log.Info("***************************************");
        }

        public static void InitOBTAVO()
        {
            // Each Instance() result is discarded; the handlers are created in this fixed order.
            LicenseHandler.Instance();
            Obtavo.Security.SecurityHandler.Instance();
            Obtavo.Auth.AuthenticationHandler.Instance();
            NotificationHandler.Instance();
            SessionHandler.Instance();
        }

        public static void StartLogging(String absoluteLogFileName, bool debug)
        {
            Log4Net.StartLogging(Log4Net.LoggingType.ws, debug, absoluteLogFileName);
        }

        public static void SetBinDirectory(String path)
        {
            Configuration3.SetBinDirectory(path);
        }

        /// <summary>
        /// A missing or empty setting falls back to the relative default. A leading slash is added
        /// so that binPath plus logFile joins with one slash: "logs/a.log" becomes "/logs/a.log".
        /// </summary>
        public static string GetRelativeLogFileFromAppSettings()
        {
            String logFile = ConfigurationManager.AppSettings["OBTAVO_LOG_FILE"];
            if(String.IsNullOrEmpty(logFile)){
		logFile ="../logs/obtavo.log";
            }
            if(!logFile.StartsWith("/")){
		logFile = "/" + logFile;
            }
	    return logFile;
        }

        /// <summary>
        /// Only the exact string "true" enables debug; "True" or "1" do not.
        /// </summary>
        public static bool GetDebugFromAppSettings()
        {
            String debug = ConfigurationManager.AppSettings["OBTAVO_DEBUG"];
                if(String.IsNullOrEmpty (debug)){
				return false;
            }
			if(debug.Equals("true")){
				return true;
            }
			return false;
        }

		/// <summary>
		/// Falls back to a fixed default folder and strips one trailing forward slash. For example,
		/// "C:/x/bin/" becomes "C:/x/bin", which combined with the log setting gives
		/// "C:/x/bin/logs/a.log".
		/// </summary>
		public static string GetOBTAVOBinPathFromAppSettings()
        {
            String binPath = ConfigurationManager.AppSettings["OBTAVO_BINARY_FOLDER"];
            if(String.IsNullOrEmpty(binPath)){
                binPath = "C:/Program Files/BriroTro/BriroTro ID/bin";
            }
            if(binPath.EndsWith("/")){
                binPath = binPath.Substring(0, binPath.Length - 1);
            }
            return binPath;
        }
	}
}
