/*
 * Hash algorithms a hash provider can be asked to use.
 */
namespace BusinessFramework.Contracts.Security.Hash
{
	public enum HashProviderType
	{
		SHA1,
		MD5
	}
}
