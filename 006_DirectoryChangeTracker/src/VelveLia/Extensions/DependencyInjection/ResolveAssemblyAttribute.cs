/*
 * Assembly-level attribute that stores the method-name string passed to its constructor. It
 * exposes that string read-only through DependenciesMethod, and it can be placed on assemblies
 * only.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        private string _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod
        {
            get { return _dependenciesMethod; }
        }
    }
}
