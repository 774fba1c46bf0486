/*
 * Hashes a string to bytes or to a string, optionally by a chosen algorithm and encoding; the
 * attribute marks the interface for singleton lifetime.
 */
using VelveLia.Extensions.DependencyInjection;
using System.Text;

namespace BusinessFramework.Contracts.Security.Hash
{
	[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
	public interface IHashProvider
	{
		byte[] GenerateHash(string value);
		byte[] GenerateHash(string value, HashProviderType algoritmType, Encoding encoding);
		string GenerateStringHash(string value, HashProviderType algoritmType, Encoding encoding);
	}
}
