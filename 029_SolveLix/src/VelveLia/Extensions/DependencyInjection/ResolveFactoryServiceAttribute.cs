/*
 * Marker attribute for constructor parameters with no data. It differs from
 * ResolveFactoryParameterAttribute only in its type, so code that reads attributes must tell the
 * two apart by type.
 */
#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on parameter constructor > IServiceProvider, IMediator, etc.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryServiceAttribute : Attribute
{
    public ResolveFactoryServiceAttribute()
    {
    }
}
