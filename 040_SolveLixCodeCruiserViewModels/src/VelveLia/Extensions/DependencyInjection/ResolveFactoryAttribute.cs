/*
 * Defines a class-only attribute that records a lifetime, scoped by default, and a settable
 * SkipGenerateInterface flag that starts false.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; }
    }
}
