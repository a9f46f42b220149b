/*
 * Packs OATH token parameters into a fixed 32-byte record and encrypts it as Base64 text; Decrypt
 * reverses Encrypt. Encrypt and Decrypt each build a new Rijndael instance per call, keyed by the
 * two Base64 constants, and pass the data through a CryptoStream into memory.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;
using log4net;
using log4net.Config;

namespace Obtavo.Util
{
	public class CryptoUtils

	{
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const String keyb64 = "T4STwOaXcdo2AJMf4uwvg56K/mVpUojnDrb/4bsqElw=";
        private const String ivb64 = "HzQ27P5JPNj49O1/iopoew==";

        /// <summary>
        /// Record layout: byte 0 is the version; bytes 1 to 8 hold the counter least significant
        /// byte first, so counter 0x0102 gives 0x02 then 0x01. Byte 9 is the truncation offset,
        /// byte 10 the digit count and byte 11 the checksum flag. Bytes 12 to 31 hold the first 20
        /// seed bytes, so seed must hold at least 20.
        /// </summary>
        public static String CreatePOPPData(byte[] seed, long counter, int truncationOffset, int codeDigits, bool addChecksum)
        {
            byte[] unencrypted = new byte[32];
            unencrypted[0] = 0x01; // Version: 1 = OATH HOTP
            unencrypted[1] = (byte)(counter & 0x00000000000000FFL);
            unencrypted[2] = (byte)((counter & 0x000000000000FF00L) >> 8);
            unencrypted[3] = (byte)((counter & 0x0000000000FF0000L) >> 16);
            unencrypted[4] = (byte)((counter & 0x00000000FF000000L) >> 24);
            unencrypted[5] = (byte)((counter & 0x000000FF00000000L) >> 32);
            unencrypted[6] = (byte)((counter & 0x0000FF0000000000L) >> 40);
            unencrypted[7] = (byte)((counter & 0x00FF000000000000L) >> 48);
            unencrypted[8] = (byte)((counter & unchecked((long)0xFF00000000000000L)) >> 56);
            unencrypted[9] = (byte)truncationOffset;
            unencrypted[10] = (byte)codeDigits;
            unencrypted[11] = (byte)(addChecksum ? 0x01 : 0x00);
            for (int i = 0; i < 20; i++)
            {
                unencrypted[12 + i] = seed[i];
            }
            log.Debug("Unencrypted data length: " + unencrypted.Length);
            byte[] encrypted = Encrypt(unencrypted);
            log.Debug("Encrypted data length: " + encrypted.Length);
            return Convert.ToBase64String(encrypted);
        }

		/// <summary>
		/// Rijndael.Create defaults to 128-bit blocks, CBC mode and PKCS7 padding, so the 32-byte
		/// record becomes 48 bytes and 64 Base64 characters.
		/// </summary>
		public static byte[] Encrypt(byte[] plain)
		{
			Rijndael rijndael = Rijndael.Create();
			rijndael.IV = Convert.FromBase64String(ivb64);
			rijndael.Key = Convert.FromBase64String(keyb64);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
			cryptoStream.Write(plain, 0, plain.Length);
			// Closing flushes the final padded block into memoryStream; calling ToArray before
			// this would miss it.
			cryptoStream.Close();
			return memoryStream.ToArray();
		}

		public static byte[] Decrypt(byte[] cipher)
		{
			Rijndael rijndael = Rijndael.Create();
			rijndael.IV = Convert.FromBase64String(ivb64);
			rijndael.Key = Convert.FromBase64String(keyb64);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
			cryptoStream.Write(cipher, 0, cipher.Length);
			// Closing the decrypting stream removes the padding, so the output has the original
			// plaintext length.
			cryptoStream.Close();
			return memoryStream.ToArray();
		}
	}
}
