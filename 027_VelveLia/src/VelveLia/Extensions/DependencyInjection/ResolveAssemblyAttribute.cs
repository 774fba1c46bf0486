/*
 * Declares an assembly-level attribute that keeps the method name string passed to its constructor
 * and exposes it read-only.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        private string _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get { return _dependenciesMethod; } }
    }
}
