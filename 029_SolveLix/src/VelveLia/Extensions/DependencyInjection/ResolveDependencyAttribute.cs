#pragma warning disable CA1019 // Define accessors for attribute arguments
#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on the class to generate the Dependency Resolver and add on the <see cref="Microsoft.Extensions.DependencyInjection.IServiceCollection"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute : Attribute
{
    /// <summary>
    /// Omitting the argument gives a scoped lifetime. At most one instance is allowed per class or
    /// interface.
    /// </summary>
    public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    /// <summary>
    /// Set only through the constructor.
    /// </summary>
    public ResolveDependencyLifetime Lifetime { get; }

    /// <summary>
    /// Gets or sets a custom factory method name.
    /// </summary>
    public string CustomFactoryMethodName { get; set; }
}
