/*
 * Lifetimes for the resolve attributes, numbered from 1 so the default value 0 matches no member.
 */
namespace VelveLia.Extensions.DependencyInjection
{
	enum ResolveDependencyLifetime
	{
		ResolveDependencyScoped = 1,

		ResolveDependencySingleton = 2
	}
}
