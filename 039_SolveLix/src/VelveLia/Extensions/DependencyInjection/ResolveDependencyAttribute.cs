/*
 * Marks a class or interface with a dependency lifetime, scoped by default. It also carries an
 * optional factory method name, which stays null unless set.
 */
using System;
namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) => Lifetime = lifetime;
        public ResolveDependencyLifetime Lifetime { get; }
        public string CustomFactoryMethodName { get; set; }
    }
}
