/*
 * Assembly-level attribute storing one string from its constructor, exposed read-only, plus the
 * lifetime enum taken by the other lifetime-carrying attributes.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        private readonly string _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod
        {
            get
            {
                return _dependenciesMethod;
            }
        }
    }

    /// <summary>
    /// Members start at 1, so default(ResolveDependencyLifetime) is 0 and matches neither named
    /// value.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
