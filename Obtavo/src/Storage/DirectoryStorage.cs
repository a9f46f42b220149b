namespace Obtavo.Storage
{
    /// <summary>
    /// A storage backed by a directory, which can list its naming contexts.
    /// </summary>
    public abstract class DirectoryStorage : Storage
    {
        /// <summary>
        /// Retrieve a list of Naming Contexts.
        /// </summary>
        public abstract string[] GetNamingContexts();
    }
}
