/*
 * Assembly-level attribute that stores the name of a dependencies method.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Assembly)]
sealed class ResolveAssemblyAttribute: Attribute
{
    /// <summary>
    /// Only the name is stored; nothing here checks that such a method exists.
    /// </summary>
    public ResolveAssemblyAttribute(string dependenciesMethod)
    {
        DependenciesMethod = dependenciesMethod;
    }

    public string DependenciesMethod { get; }
}
