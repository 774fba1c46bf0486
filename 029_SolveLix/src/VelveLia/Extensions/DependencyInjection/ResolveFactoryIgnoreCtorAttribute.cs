/*
 * Marker attribute for constructors. It carries no data, so only its presence on a constructor
 * matters to whatever reads it.
 */
#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on the class constructor.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor)]
internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
{
    public ResolveFactoryIgnoreCtorAttribute()
    {
    }
}
