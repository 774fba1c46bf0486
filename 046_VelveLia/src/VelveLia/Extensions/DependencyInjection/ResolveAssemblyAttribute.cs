/*
 * Assembly-level attribute that records a single method name as plain text and exposes it
 * read-only.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class ResolveAssemblyAttribute : Attribute
{
    public ResolveAssemblyAttribute(string dependenciesMethod)
    {
        DependenciesMethod = dependenciesMethod;
    }

    public string DependenciesMethod { get; }
}
