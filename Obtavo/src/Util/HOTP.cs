using System;
using System.Security.Cryptography;

namespace Obtavo.Util
{
	/// <summary>
	/// RFC 4226 HOTP: HMAC-SHA1 over the 8-byte big-endian counter, truncated to the code digits,
	/// optionally followed by a Luhn check digit.
	/// </summary>
	public class HOTP
	{
		/// <summary>
		/// A truncation offset from 0 to 15 picks the 4 bytes itself; any other value (OATHSettings'
		/// default is 16) means dynamic truncation.
		/// </summary>
		public static string Generate(byte[] secret, long counter, int codeDigits, bool addChecksum, int truncationOffset)
		{
			byte[] message = new byte[8];
			for (int i = 7; i >= 0; i--)
			{
				message[i] = (byte)(counter & 0xFF);
				counter >>= 8;
			}
			byte[] hash;
			using (HMACSHA1 hmac = new HMACSHA1(secret))
			{
				hash = hmac.ComputeHash(message);
			}
			int offset = hash[hash.Length - 1] & 0x0F;
			if (truncationOffset >= 0 && truncationOffset < hash.Length - 4)
			{
				offset = truncationOffset;
			}
			long binary = ((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16)
				| (hash[offset + 2] << 8) | hash[offset + 3];
			long power = 1;
			for (int i = 0; i < codeDigits; i++)
			{
				power *= 10;
			}
			string code = (binary % power).ToString().PadLeft(codeDigits, '0');
			return addChecksum ? code + LuhnDigit(code) : code;
		}

		/// <summary>
		/// The digit that makes code + digit pass the Luhn check.
		/// </summary>
		public static int LuhnDigit(string code)
		{
			int sum = 0;
			bool doubled = true;
			for (int i = code.Length - 1; i >= 0; i--)
			{
				int d = code[i] - '0';
				if (doubled)
				{
					d *= 2;
					if (d > 9)
					{
						d -= 9;
					}
				}
				sum += d;
				doubled = !doubled;
			}
			return (10 - sum % 10) % 10;
		}

		/// <summary>
		/// The first counter from counter to counter + window - 1 whose code is the OTP, or -1.
		/// </summary>
		public static long Find(byte[] secret, long counter, int window, int codeDigits, bool addChecksum, int truncationOffset, string otp)
		{
			for (long c = counter; c < counter + window; c++)
			{
				if (Generate(secret, c, codeDigits, addChecksum, truncationOffset) == otp)
				{
					return c;
				}
			}
			return -1;
		}

		public static byte[] FromHex(string hex)
		{
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			}
			return bytes;
		}
	}
}
