/*
 * Defines a repeatable attribute for classes and interfaces that records a lifetime and an
 * optional, settable CustomFactoryMethodName.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// The lifetime defaults to scoped, so [ResolveDependency] with no arguments records
        /// ResolveDependencyScoped.
        /// </summary>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyAttribute(Type implementationType, Type serviceType) : this()
        {
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public string CustomFactoryMethodName { get; set; }
    }
}
