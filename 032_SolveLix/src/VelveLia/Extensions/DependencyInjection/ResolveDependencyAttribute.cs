/*
 * Tags a class or interface with a lifetime, Scoped unless one is passed, and an optional factory
 * method name.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Settable only as a named argument; it stays null when omitted.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }
}
