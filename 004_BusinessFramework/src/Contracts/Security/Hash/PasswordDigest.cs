using System.Security.Cryptography;
using System.Text;

namespace BusinessFramework.Contracts.Security.Hash
{
	/// <summary>
	/// The stored form of a password: its hash with the default algorithm (SHA1, the first
	/// HashProviderType) over the UTF-8 text.
	/// </summary>
	public static class PasswordDigest
	{
		public static byte[] Hash(string password)
		{
			return SHA1.HashData(Encoding.UTF8.GetBytes(password ?? string.Empty));
		}
	}
}
