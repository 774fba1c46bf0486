/*
 * Assembly-level attribute that records a dependencies method name, set once in the constructor
 * and read-only afterwards.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        string dependenciesMethod;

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
