#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on the assembly level to tell the generator which dependencies method to call.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class ResolveAssemblyAttribute : Attribute
{
    /// <summary>
    /// Valid only at assembly level and at most once per assembly. The method name is stored
    /// exactly as given.
    /// </summary>
    public ResolveAssemblyAttribute(string dependenciesMethod)
    {
        DependenciesMethod = dependenciesMethod;
    }

    public string DependenciesMethod { get; }
}
