/*
 * Class-only attribute, not inherited by derived classes, holding a lifetime that defaults to
 * scoped and cannot change after construction.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }
}
