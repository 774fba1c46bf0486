#pragma warning disable SA1649 // File name match type name.
#pragma warning disable SA1402 // File may only contain a single type.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Place this on the factory class (Not allows multiple instances on the same class).
/// Use for generate the interface factory automatically.
/// </summary>
/// <remarks>
/// Please, be careful to place attribute <see cref="ResolveFactoryAttribute"/> to class with SkipGenerateInterface true.
/// </remarks>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute : Attribute
{
    /// <summary>
    /// AllowMultiple is true, so one class may name several interface definitions, one attribute
    /// each.
    /// </summary>
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;

        // Defaults to true. Only an explicit CastParameters = false on the attribute turns it off.
        CastParameters = true;
    }

    public Type InterfaceTypeDefinition { get; }

    public bool CastParameters { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether allow generate the property with not require the implementation.
    /// </summary>
    public bool AllowNotSupportedMethods { get; set; }
}
