/*
 * Assembly-level attribute that stores a method name as given. It does not check that the name
 * exists.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class ResolveAssemblyAttribute : Attribute
{
    public string DependenciesMethod { get; }

    public ResolveAssemblyAttribute(string dependenciesMethod)
    {
        DependenciesMethod = dependenciesMethod;
    }
}
