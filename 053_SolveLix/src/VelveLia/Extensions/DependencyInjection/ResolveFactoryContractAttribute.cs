using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     DI factory creator
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
sealed class ResolveFactoryContractAttribute : Attribute
{
    /// <summary>
    /// AllowMultiple lets one class carry a contract for several interface definitions.
    /// </summary>
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        // Parameter-level type casting is on by default and must be turned off explicitly.
        CastParameters = true;
    }

    public Type InterfaceTypeDefinition { get; }

    // ReSharper disable MemberCanBePrivate.Global
    /// <summary>
    ///     Cast parameters types (compare types on parameter level)
    /// </summary>
    public bool CastParameters { get; set; }

    /// <summary>
    ///     Allow some contract method to be not supported (exception thrown in this case)
    /// </summary>
    public bool AllowNotSupportedMethods { get; set; }
    // ReSharper restore MemberCanBePrivate.Global
}
