/*
 * Finds plugins by scanning the configured plugin folder once, on the first Instance call. Each
 * *.dll is loaded, and every exported, non-abstract class that implements IPlugin is created
 * through its parameterless constructor. Lookups then filter that list by plugin interface and
 * name. A missing folder or a failing assembly only produces a log entry, which leaves fewer
 * plugins rather than stopping start-up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using Obtavo.API.Authentication;
using Obtavo.API.Base;
using Obtavo.API.Notification;
using Obtavo.API.Users;
using Obtavo.Config3;

namespace Obtavo.Plugin
{
	/// <summary>
	/// Loads the plugin assemblies of the configured plugin folder and creates each plugin once.
	/// </summary>
	public class PluginHandler
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static PluginHandler instance;
		private static readonly object sync = new object();

		private List<IPlugin> plugins = new List<IPlugin>();

		public static PluginHandler Instance()
		{
			lock (sync)
			{
				if (instance == null)
				{
					instance = new PluginHandler();
				}
				return instance;
			}
		}

		private PluginHandler()
		{
			string folder = Configuration3.ResolvePath(ConfigurationStatic.Instance().PluginFolder);
			log.Info("Plugin folder: " + folder);
			// A missing folder leaves the list empty, so every lookup returns null and every
			// plugin list is empty.
			if (!Directory.Exists(folder))
			{
				log.Warn("Plugin folder not found: " + folder);
				return;
			}
			foreach (string file in Directory.GetFiles(folder, "*.dll"))
			{
				// A bad assembly, or a plugin whose constructor throws, skips the rest of that
				// file but not the other files.
				try
				{
					foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
					{
						if (typeof(IPlugin).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
						{
							IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
							log.Info("Plugin loaded: " + plugin.Name + " (" + type.FullName + ")");
							plugins.Add(plugin);
						}
					}
				}
				catch (Exception e)
				{
					log.Error("Could not load plugins from " + file, e);
				}
			}
		}

		/// <summary>
		/// Returns the first match in load order, compared by exact, case-sensitive name; null when
		/// nothing matches.
		/// </summary>
		private T GetPlugin<T>(string name) where T : class, IPlugin
		{
			foreach (IPlugin plugin in plugins)
			{
				if (plugin is T && plugin.Name == name)
				{
					return (T)plugin;
				}
			}
			return null;
		}

		public IAuthenticationPlugin GetAuthenticationPlugin(string name)
		{
			return GetPlugin<IAuthenticationPlugin>(name);
		}

		public INotificationPlugin GetNotificationPlugin(string name)
		{
			return GetPlugin<INotificationPlugin>(name);
		}

		public List<INotificationPlugin> GetNotificationPlugins()
		{
			return plugins.FindAll(p => p is INotificationPlugin).ConvertAll(p => (INotificationPlugin)p);
		}

		public List<IOATHTokenPlugin> GetOATHTokenPlugins()
		{
			return plugins.FindAll(p => p is IOATHTokenPlugin).ConvertAll(p => (IOATHTokenPlugin)p);
		}
	}
}
