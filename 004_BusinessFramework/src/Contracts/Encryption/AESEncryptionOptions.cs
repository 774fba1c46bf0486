/*
 * Settings for AESEncryption: the key text and the IV length, which defaults to 16.
 */
namespace BusinessFramework.Contracts.Encryption;

public sealed class AESEncryptionOptions
{
	public string Key { get; set; }
	public int IVLength { get; set; } = 16;
}
