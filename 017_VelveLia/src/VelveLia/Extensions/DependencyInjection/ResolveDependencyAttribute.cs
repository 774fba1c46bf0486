/*
 * Class or interface attribute recording a dependency lifetime, fixed at construction, and an
 * optional custom factory method name.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyLifetime Lifetime { get; }
        /// <summary>
        /// Stays null unless a usage sets it as a named argument.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }

        /// <summary>
        /// With no argument the lifetime is scoped, enum value 1.
        /// </summary>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
    }
}
