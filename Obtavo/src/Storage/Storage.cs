using System.Collections.Generic;

namespace Obtavo.Storage
{
	/// <summary>
	/// This class represents a storage.
    /// A storage is a place which stores Directory Objects (StorageObject).
	/// </summary>
	public abstract class Storage
	{
        /// <summary>
        /// Joins the parts of a composite name into one key.
        /// </summary>
        public static readonly string CompositeSeparator = "___";

        public abstract void Create();

        /// <summary>
        /// Counts the entries whose key matches the regular expression.
        /// </summary>
        public abstract int Count(string regularExpression);

		public abstract void Create( StorageObject so );

        public abstract StorageObject Read(string key);

        public abstract StorageObject ReadByName(string name);

        /// <summary>
        /// Returns every object stored under the given composite name.
        /// </summary>
        public abstract IList<StorageObject> ReadAll(string compositeName);

        public abstract void Update(StorageObject so);
        
        public abstract void Delete(string key);

        public abstract void Test();
	}
}
