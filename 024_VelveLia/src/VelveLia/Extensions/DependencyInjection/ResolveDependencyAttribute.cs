/*
 * Class or interface attribute holding a lifetime, scoped unless given and fixed at construction,
 * and an optional custom factory method name, null unless set.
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
