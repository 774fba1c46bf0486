/*
 * Assembly-level attribute that records the name of a dependencies method as a string supplied at
 * construction.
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

        public string DependenciesMethod => _dependenciesMethod;
    }
}
