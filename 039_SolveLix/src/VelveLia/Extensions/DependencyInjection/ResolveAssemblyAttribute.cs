/*
 * Assembly-level attribute that stores one string, a method name, and returns it unchanged through
 * DependenciesMethod.
 */
using System;
namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        private string _dependenciesMethod;
        public ResolveAssemblyAttribute(string dependenciesMethod) => _dependenciesMethod = dependenciesMethod;
        public string DependenciesMethod => _dependenciesMethod;
    }
}
