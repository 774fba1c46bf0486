/*
 * Class attribute carrying a lifetime, scoped unless given, and a SkipGenerateInterface flag that
 * stays false unless a usage sets it.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; }

        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
    }
}
