/*
 * Assembly-level attribute holding a dependencies method name, set once through the constructor
 * and read-only afterwards.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            DependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get; }
    }
}
