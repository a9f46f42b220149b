using System;
using System.Xml.Serialization;
using Obtavo.Util;

namespace Obtavo.Config3
{
	/// <summary>
	/// The server's settings, read from Configuration3.xml in the bin directory.
	/// </summary>
	[XmlRoot("Configuration3")]
	public class Configuration3
	{
		public const string FileName = "Configuration3.xml";

		private static string binDirectory;

		public string Version { get; set; }

		public string Revision { get; set; }

		/// <summary>
		/// The authentication methods; each names the plugin that answers it.
		/// </summary>
		[XmlArrayItem("SDKMethod")]
		public SDKMethod[] SDKMethods { get; set; }

		/// <summary>
		/// Relative paths are taken from the bin directory.
		/// </summary>
		public string PluginFolder { get; set; }

		public string StorageFolder { get; set; }

		public int RadiusPort { get; set; }

		public string RadiusSecret { get; set; }

		public string RadiusMethod { get; set; }

		public DirectorySettings Directory { get; set; }

		public static void SetBinDirectory(string path)
		{
			binDirectory = path;
		}

		/// <summary>
		/// Falls back to the application settings when SetBinDirectory has not run.
		/// </summary>
		public static string RetrieveBinDirectory()
		{
			return binDirectory ?? SetUp.GetOBTAVOBinPathFromAppSettings();
		}

		/// <summary>
		/// A path from the configuration, taken from the bin directory when relative.
		/// </summary>
		public static string ResolvePath(string path)
		{
			return System.IO.Path.Combine(RetrieveBinDirectory(), path);
		}
	}

	/// <summary>
	/// A configured authentication method: its name and the authentication plugin behind it.
	/// </summary>
	public class SDKMethod
	{
		public string Name { get; set; }

		public string PluginName { get; set; }
	}

	/// <summary>
	/// The directory (LDAP) the users are created from.
	/// </summary>
	public class DirectorySettings
	{
		public string Server { get; set; }

		public string BaseDN { get; set; }

		public string BindDN { get; set; }

		public string BindPassword { get; set; }

		public string UserAttribute { get; set; }
	}
}
