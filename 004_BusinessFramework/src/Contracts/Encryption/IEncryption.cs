/*
 * Contract for byte-array encryption, implemented here by AESEncryption.
 */
namespace BusinessFramework.Contracts.Encryption;

public interface IEncryption
{
	byte[] Encrypt(byte[] value);
	byte[] Decrypt(byte[] value);
}
