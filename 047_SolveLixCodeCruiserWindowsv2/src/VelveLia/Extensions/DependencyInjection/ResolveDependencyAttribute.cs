/*
 * Marks a class or interface for dependency resolution with a lifetime, scoped unless stated
 * otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Optional and null unless set; only read here, never checked.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }
}
