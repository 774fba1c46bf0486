/*
 * Class-only attribute with a lifetime that defaults to scoped. Inherited = false keeps it from
 * being found on derived classes through inheritance.
 */
using System;
namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) => Lifetime = lifetime;
        public ResolveDependencyLifetime Lifetime { get; }
    }
}
