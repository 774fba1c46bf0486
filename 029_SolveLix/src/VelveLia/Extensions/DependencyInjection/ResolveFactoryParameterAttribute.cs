#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on parameter constructor > String, Int32, Guid, etc.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryParameterAttribute : Attribute
{
    /// <summary>
    /// Marker with no data, valid only on parameters and at most once per parameter.
    /// </summary>
    public ResolveFactoryParameterAttribute()
    {
    }
}
