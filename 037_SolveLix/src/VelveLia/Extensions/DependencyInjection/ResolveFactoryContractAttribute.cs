/*
 * Repeatable class attribute storing a type plus two flags for parameter casting and not-supported
 * methods.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute : Attribute
{
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        // Starts true; a named argument at the usage site can still override it.
        CastParameters = true;
    }

    public Type InterfaceTypeDefinition { get; }

    public bool CastParameters { get; set; }

    public bool AllowNotSupportedMethods { get; set; } = false;
}
