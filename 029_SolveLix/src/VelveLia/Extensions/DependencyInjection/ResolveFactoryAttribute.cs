#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on the factory class.
/// Is multiple attribute for use with contracts or not.
/// </summary>
/// <remarks>
/// If you use SkipGenerateInterface = true, please, add the attribute <see cref="ResolveFactoryContractAttribute"/> to these classes.
/// NOTE: Not use multiples <see cref="ResolveFactoryAttribute"/> attributes to one class.
/// </remarks>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class ResolveFactoryAttribute : Attribute
{
    /// <summary>
    /// Omitting the argument gives a scoped lifetime. AllowMultiple is unset, so the compiler
    /// rejects a second instance on one class.
    /// </summary>
    public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    /// <summary>
    /// Set only through the constructor.
    /// </summary>
    public ResolveDependencyLifetime Lifetime { get; }

    /// <summary>
    /// Gets or sets a value indicating whether a value to not generate the factory interface.
    /// If you wish, place the attribute <see cref="ResolveFactoryContractAttribute"/> on the class and generate directly the contract.
    /// </summary>
    public bool SkipGenerateInterface { get; set; }
}
