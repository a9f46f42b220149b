using System;

namespace Obtavo.Storage
{
	/// <summary>
	/// What a Storage keeps: a key, a name and the stored object.
	/// </summary>
	[Serializable()]
	public class StorageObject
	{
		public StorageObject(string key, string name, object obj)
		{
			Key = key;
			Name = name;
			Object = obj;
		}

		public string Key { get; set; }

		public string Name { get; set; }

		public object Object { get; set; }
	}
}
