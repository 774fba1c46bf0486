/*
 * Class-only marker carrying a lifetime that defaults to scoped; Inherited = false keeps derived
 * classes from picking it up.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  internal sealed class ResolveDependencyIgnoreAttribute : Attribute
  {
    public ResolveDependencyIgnoreAttribute(
      ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped
    )
    {
      Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }
  }
}
