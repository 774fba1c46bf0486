/*
 * Internal assembly attribute that keeps the method name passed to its constructor and exposes it
 * read-only through DependenciesMethod.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Assembly)]
	sealed class ResolveAssemblyAttribute : Attribute
    {
        string _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod
        {
            get => _dependenciesMethod;
        }
    }
}
