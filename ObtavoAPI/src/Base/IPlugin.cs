namespace Obtavo.API.Base
{
	/// <summary>
	/// The base plugin interface.
	/// </summary>
	public interface IPlugin
	{
		/// <summary>
		/// Gets the name of the plugin.
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Gets the description of the plugin.
		/// </summary>
		string Description { get; }
	}
}
