using Obtavo.API.Base;

namespace Obtavo.API.Notification
{
	/// <summary>
	/// Specifies the interface for notification plugins.
	/// These plugins are used by the authentication plugins to transmit sensitive information
	/// such as transaction numbers to end users. 
	/// </summary>
	public interface INotificationPlugin : IPlugin
	{
		/// <summary>
		/// Sends the notification to a recipient.
		/// </summary>
		/// <param name="text">The text to send to a recipient.</param>
		/// <param name="recipient">The recipient to send the text to.</param>
		/// <returns>True if the notification was successful, otherwise False.</returns>
		bool Notify(string text, string recipient);
	}
}
