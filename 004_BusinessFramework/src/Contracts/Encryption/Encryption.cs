/*
 * Extension methods that AES-encrypt and decrypt byte arrays. The key is the UTF-8 bytes of the
 * AESKey app setting, which therefore must be 16, 24 or 32 bytes long. Encrypt puts a two-byte
 * length before the data ahead of zero padding, and Decrypt uses that prefix to cut the padding
 * off again. A null input returns null.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BusinessFramework.Contracts.Encryption
{
	public static class Encryption
	{
		private static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();
		private const string AESKey = "AESKey";
		private const int IVLength = 16;

		public static byte[] Encrypt(this byte[] value)
		{
			if (value == null)
			{
				return null;
			}

			byte[] toCrypt;
			using (var aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings[AESKey]);
				aes.IV = new byte[IVLength];
				Random.GetBytes(aes.IV);
				aes.Padding = PaddingMode.Zeros;

				// Make up length encoding
				byte[] extended = new byte[value.Length + 2];
				// The prefix holds only the low 16 bits of the length, in little-endian order, so
				// 70000 bytes store 4464.
				extended[0] = (byte)(value.Length & 0xFF);
				extended[1] = (byte)(value.Length >> 8);
				value.CopyTo(extended, 2);

				using (var enc = aes.CreateEncryptor(aes.Key, aes.IV))
				using (var str = new MemoryStream())
				{
					using (var cs = new CryptoStream(str, enc, CryptoStreamMode.Write))
					{
						cs.Write(extended, 0, extended.Length);
					}
					toCrypt = str.ToArray();
				}
			}

			return toCrypt;
		}

		public static byte[] Decrypt(this byte[] value)
		{
			if (value == null)
			{
				return null;
			}

			byte[] result;
			using (var aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings[AESKey]);
				aes.IV = new byte[IVLength];
				aes.Padding = PaddingMode.Zeros;

				using (var dec = aes.CreateDecryptor(aes.Key, aes.IV))
				using (var str = new MemoryStream())
				{
					using (var cs = new CryptoStream(str, dec, CryptoStreamMode.Write))
					{
						cs.Write(value, 0, value.Length);
					}
					result = str.ToArray();

					// Restores lengths over 65535. With 70000 input bytes the padded plaintext is
					// 70016 bytes and the stored length is 4464, so (70016 - 2 - 4464) / 65536 = 1
					// adds 65536, giving 70000. This works because zero padding adds fewer than
					// 65536 bytes.
					int length = result[1] << 8 | result[0];
					length += (result.Length - 2 - length) / 65536 * 65536;
					result = result.Skip(2).Take(length).ToArray();
				}
			}

			return result;
		}
	}
}
