using Obtavo.API.Base;

namespace Obtavo.API.Users
{
	/// <summary>
	/// Provides an interface for retrieving OATH token information.
	/// </summary>
	public interface IOATHTokenPlugin : IPlugin
	{
		/// <summary>
		/// Gets the token data for a specific identifier.
		/// </summary>
		/// <param name="identifier">The token identifier.</param>
		/// <param name="secret">A string representing a hex-encoded token secret.</param>
		/// <param name="counter">An 8-byte counter as a long.</param>
		/// <param name="codeDigits">The number of code digits.</param>
		/// <param name="dynamicTruncation">The dynamic truncation value.</param>
		/// <param name="addCheckSum">A value indicating whether to add a checksum.</param>
		/// <returns>True if the data was succesfully retrieved, False if it could not be found.</returns>
		bool GetTokenData(string identifier, out string secret, out long counter,
		                  out int codeDigits, out int dynamicTruncation, out bool addCheckSum);
	}
}
