/*
 * Replaces the root logger's appenders with a single file appender, so every logger in the process
 * writes to one file in the pattern below. The file is appended to and locked only while each
 * entry is written (MinimalLock). The debug flag selects the Debug level, otherwise Info.
 */
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Obtavo.Log
{
	/// <summary>
	/// Sends this process's log4net output to one file.
	/// </summary>
	public class Log4Net
	{
		public enum LoggingType
		{
			ws
		}

		public static void StartLogging(LoggingType type, bool debug, string file)
		{
			PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
			layout.ActivateOptions();
			FileAppender appender = new FileAppender();
			// A relative path resolves against the process's current directory.
			appender.File = System.IO.Path.GetFullPath(file);
			appender.AppendToFile = true;
			appender.LockingModel = new FileAppender.MinimalLock();
			appender.Layout = layout;
			appender.ActivateOptions();

			Hierarchy hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
			hierarchy.Root.RemoveAllAppenders();
			hierarchy.Root.AddAppender(appender);
			hierarchy.Root.Level = debug ? Level.Debug : Level.Info;
			hierarchy.Configured = true;
		}
	}
}
