/*
 * Marks a class or interface with a ResolveDependencyLifetime, ResolveDependencyScoped unless
 * another is given. It also has an optional settable CustomFactoryMethodName string.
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

        public string CustomFactoryMethodName { get; set; }
    }
}
