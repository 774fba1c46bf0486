/*
 * Values start at 1, so default(ResolveDependencyLifetime), which is zero, matches no member.
 */
namespace VelveLia.Extensions.DependencyInjection
{
  internal enum ResolveDependencyLifetime
  {
    ResolveDependencyScoped = 1,

    ResolveDependencySingleton = 2,
  }
}
