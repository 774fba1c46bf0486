/*
 * Class-only attribute holding a lifetime fixed at construction; Inherited = false means
 * subclasses of a marked class do not carry it.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Defaults to the scoped lifetime when no argument is passed.
        /// </summary>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
    }
}
