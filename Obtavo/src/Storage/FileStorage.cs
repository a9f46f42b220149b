using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using log4net;
using Obtavo.Config3;

namespace Obtavo.Storage
{
	/// <summary>
	/// Keeps each StorageObject binary-serialized in a file of its own, named by its key, in the
	/// configured storage folder.
	/// </summary>
	public class FileStorage : Storage
	{
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly object sync = new object();
		private const string Extension = ".dat";

		private string folder;

		public FileStorage()
			: this(Configuration3.ResolvePath(ConfigurationStatic.Instance().StorageFolder))
		{
		}

		public FileStorage(string folder)
		{
			this.folder = folder;
		}

		private string FileOf(string key)
		{
			// Escaping keeps "/", "\" and the like out of the file name.
			return Path.Combine(folder, Uri.EscapeDataString(key) + Extension);
		}

		private IEnumerable<string> Keys()
		{
			if (!Directory.Exists(folder))
			{
				yield break;
			}
			foreach (string file in Directory.GetFiles(folder, "*" + Extension))
			{
				yield return Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file));
			}
		}

		private void Write(StorageObject so, FileMode mode)
		{
			lock (sync)
			{
				Directory.CreateDirectory(folder);
				using (FileStream fs = new FileStream(FileOf(so.Key), mode, FileAccess.Write))
				{
					new BinaryFormatter().Serialize(fs, so);
				}
			}
		}

		public override void Create()
		{
			log.Info("Storage folder: " + folder);
			Directory.CreateDirectory(folder);
		}

		public override int Count(string regularExpression)
		{
			int count = 0;
			foreach (string key in Keys())
			{
				if (Regex.IsMatch(key, regularExpression))
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Throws an IOException when the key is stored already.
		/// </summary>
		public override void Create(StorageObject so)
		{
			Write(so, FileMode.CreateNew);
		}

		/// <summary>
		/// Null when nothing is stored under the key.
		/// </summary>
		public override StorageObject Read(string key)
		{
			lock (sync)
			{
				string file = FileOf(key);
				if (!File.Exists(file))
				{
					return null;
				}
				using (FileStream fs = File.OpenRead(file))
				{
					return (StorageObject)new BinaryFormatter().Deserialize(fs);
				}
			}
		}

		public override StorageObject ReadByName(string name)
		{
			foreach (string key in Keys())
			{
				StorageObject so = Read(key);
				if (so != null && so.Name == name)
				{
					return so;
				}
			}
			return null;
		}

		/// <summary>
		/// The objects whose keys are the composite name followed by CompositeSeparator and a part.
		/// </summary>
		public override IList<StorageObject> ReadAll(string compositeName)
		{
			List<StorageObject> all = new List<StorageObject>();
			foreach (string key in Keys())
			{
				if (key.StartsWith(compositeName + CompositeSeparator))
				{
					StorageObject so = Read(key);
					if (so != null)
					{
						all.Add(so);
					}
				}
			}
			return all;
		}

		public override void Update(StorageObject so)
		{
			Write(so, FileMode.Create);
		}

		public override void Delete(string key)
		{
			lock (sync)
			{
				File.Delete(FileOf(key));
			}
		}

		/// <summary>
		/// Throws when the folder cannot be created or written.
		/// </summary>
		public override void Test()
		{
			Directory.CreateDirectory(folder);
			string probe = Path.Combine(folder, "test.tmp");
			File.WriteAllText(probe, "test");
			File.Delete(probe);
		}
	}
}
