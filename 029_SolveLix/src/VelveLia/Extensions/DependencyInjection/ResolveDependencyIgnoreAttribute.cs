#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Use on an implementation class to ignore the when creating the <see cref="Microsoft.Extensions.DependencyInjection.IServiceCollection"/> registration.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ResolveDependencyIgnoreAttribute : Attribute
{
    /// <summary>
    /// Inherited = false, so derived classes don't take on the ignore from their base. Lifetime
    /// defaults to scoped.
    /// </summary>
    public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }
}
