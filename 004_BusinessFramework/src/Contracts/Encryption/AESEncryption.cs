/*
 * Encrypts and decrypts byte arrays with AES using zero padding, with the key taken from the
 * options as UTF-8 text. Null input returns null. Encrypt puts a two-byte length prefix in front
 * of the payload before writing it through a CryptoStream; Decrypt reads that prefix back to cut
 * off the padding.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BusinessFramework.Contracts.Encryption;

public sealed class AESEncryption : IEncryption
{
	private static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();

	private readonly AESEncryptionOptions _options;

	public AESEncryption(AESEncryptionOptions options)
	{
		_options = options;
	}

	public byte[] Encrypt(byte[] value)
	{
		if (value == null)
		{
			return null;
		}

		// Zero padding makes trailing zeros look the same as data, so the length is stored first
		// in two little-endian bytes. Only its low 16 bits are kept.
		byte[] input = new byte[value.Length + 2];
		input[0] = (byte)(value.Length & 0xFF);
		input[1] = (byte)((value.Length >> 8) & 0xFF);
		value.CopyTo(input, 2);

		using (Aes aes = Aes.Create())
		{
			// The UTF-8 byte count of Key must be a valid AES key size (16, 24 or 32 bytes),
			// otherwise setting Key throws. The IV must be 16 bytes, the AES block size.
			aes.Key = Encoding.UTF8.GetBytes(_options.Key);
			aes.IV = new byte[_options.IVLength];
			Random.GetBytes(aes.IV);
			aes.Padding = PaddingMode.Zeros;

			using (ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV))
			using (MemoryStream stream = new MemoryStream())
			{
				using (CryptoStream cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(input, 0, input.Length);
				}
				return stream.ToArray();
			}
		}
	}
	public byte[] Decrypt(byte[] value)
	{
		if (value == null)
		{
			return null;
		}
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(_options.Key);
			aes.IV = new byte[_options.IVLength];
			aes.Padding = PaddingMode.Zeros;

			using (ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
			using (MemoryStream stream = new MemoryStream())
			{
				using (CryptoStream cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(value, 0, value.Length);
				}
				byte[] output = stream.ToArray();
				// Reads a little-endian 16-bit length, then adds whole multiples of 65536 that fit
				// in the remaining bytes. For example, a stored 4464 with 70014 bytes after the
				// prefix gives 4464 + 65536 = 70000.
				int length = output[1] << 8 | output[0];
				length += (output.Length - 2 - length) / 65536 * 65536;
				output = output.Skip(2).Take(length).ToArray();


				return output;
			}
		}
	}

}
