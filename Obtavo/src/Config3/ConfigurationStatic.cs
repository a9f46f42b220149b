/*
 * Deserializes Configuration3.xml from the bin directory on the first Instance call and returns
 * that same object afterwards; the lock keeps concurrent first callers from reading the file
 * twice. A missing or malformed file throws from Instance and leaves nothing cached, so the next
 * call tries again.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

namespace Obtavo.Config3
{
	/// <summary>
	/// Reads the configuration file once and hands out the same Configuration3.
	/// </summary>
	public class ConfigurationStatic
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static Configuration3 configuration;
		private static readonly object sync = new object();

		public static Configuration3 Instance()
		{
			lock (sync)
			{
				if (configuration == null)
				{
					string file = Configuration3.ResolvePath(Configuration3.FileName);
					log.Debug("Reading configuration: " + file);
					using (FileStream fs = File.OpenRead(file))
					{
						configuration = (Configuration3)new XmlSerializer(typeof(Configuration3)).Deserialize(fs);
					}
				}
				return configuration;
			}
		}
	}
}
