/*
 * Assembly-level attribute that records, by name, the method that lists the assembly's
 * dependencies.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Assembly with containing target dependencies
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
sealed class ResolveAssemblyAttribute : Attribute
{
    public ResolveAssemblyAttribute(string dependenciesMethod) => DependenciesMethod = dependenciesMethod;

    /// <summary>
    /// A method name kept as a plain string, not a delegate.
    /// </summary>
    public string DependenciesMethod { get; }
}
