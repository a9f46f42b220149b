// Stand-in for a third-party notification plugin (e.g. an SMS or mail gateway); also ObtavoAPI's example.
// Instead of sending, it appends "recipient<TAB>text" to outbox.txt beside the assembly.
using System;
using System.IO;
using System.Text;
using Obtavo.API.Notification;

namespace Stubs.Plugins
{
	public class OutboxNotificationPlugin : INotificationPlugin
	{
		private static readonly object outboxLock = new object();

		public string Name { get { return "Outbox"; } }

		public string Description { get { return "Appends each notification to outbox.txt beside the plugin assembly."; } }

		public bool Notify(string text, string recipient)
		{
			try
			{
				Append(recipient, text);
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return false;
			}
		}

		/// <summary>
		/// Appends one line "recipient&lt;TAB&gt;text" (UTF-8) to outbox.txt beside the assembly.
		/// </summary>
		internal static void Append(string recipient, string text)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(OutboxNotificationPlugin).Assembly.Location), "outbox.txt");
			lock (outboxLock)
			{
				File.AppendAllText(path, recipient + "\t" + text + Environment.NewLine, new UTF8Encoding(false));
			}
		}
	}
}
