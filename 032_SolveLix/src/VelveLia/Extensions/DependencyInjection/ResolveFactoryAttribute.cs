/*
 * Class attribute carrying a lifetime, Scoped unless given, and a SkipGenerateInterface switch.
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

        /// <summary>
        /// Stays false unless set as a named argument.
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }
}
