/*
 * Defines an assembly-level attribute that stores the string passed to its constructor and returns
 * it unchanged, null included, from the read-only DependenciesMethod property.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        private readonly string dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod
        {
            get { return dependenciesMethod; }
        }
    }
}
