using System;
using System.Text;
using Obtavo.Util;

namespace Obtavo.Security
{
	/// <summary>
	/// Gives the stored form of a secret: encrypted with CryptoUtils and base64-encoded.
	/// </summary>
	public class SecurityHandler
	{
		private static readonly SecurityHandler instance = new SecurityHandler();

		public static SecurityHandler Instance()
		{
			return instance;
		}

		public string encrypt(string plain)
		{
			return Convert.ToBase64String(CryptoUtils.Encrypt(Encoding.UTF8.GetBytes(plain)));
		}

		public string decrypt(string stored)
		{
			return Encoding.UTF8.GetString(CryptoUtils.Decrypt(Convert.FromBase64String(stored)));
		}
	}
}
