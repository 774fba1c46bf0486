#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on the class, will add as parameter of factory and will be called from IServiceProvider.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryServiceAttribute : Attribute
{
    /// <summary>
    /// Marker with no data for classes and interfaces. Inherited keeps its default of true.
    /// </summary>
    public AsResolveFactoryServiceAttribute()
    {
    }
}
