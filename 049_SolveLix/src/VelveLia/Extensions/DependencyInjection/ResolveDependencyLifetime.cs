/*
 * The values start at 1, so the default value 0 matches no named member.
 */
namespace VelveLia.Extensions.DependencyInjection;

internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2
}
