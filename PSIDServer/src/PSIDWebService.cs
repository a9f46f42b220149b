using System;
using System.IO;
using System.Reflection;
using System.Web.Services;
using log4net;
using Obtavo.Config3;
using Obtavo.Util;

namespace PSIDServer
{
	/// <summary>
	/// Base of the three web services: sets up logging, the configuration and the handlers once per
	/// application, and writes the admin log.
	/// </summary>
	public class PSIDWebService : WebService
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly object adminLogSync = new object();

		static PSIDWebService()
		{
			SetUp.Init();
			SetUp.InitOBTAVO();
			log.Info("Working directory: " + Environment.CurrentDirectory);
		}

		/// <summary>
		/// One line per change in logs/admin.log beside the other logs.
		/// </summary>
		protected static void AdminLog(string line)
		{
			string file = Configuration3.RetrieveBinDirectory() + "/../logs/admin.log";
			lock (adminLogSync)
			{
				File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + line + Environment.NewLine);
			}
			log.Info("Admin: " + line);
		}
	}
}
