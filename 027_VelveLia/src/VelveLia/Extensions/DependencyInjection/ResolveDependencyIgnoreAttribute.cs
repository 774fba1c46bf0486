/*
 * Declares a class attribute that records a lifetime, which is scoped unless another value is
 * passed.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Inherited = false, so derived classes do not carry the attribute from a marked base.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }
}
