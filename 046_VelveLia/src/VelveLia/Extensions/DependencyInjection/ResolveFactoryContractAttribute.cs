/*
 * Repeatable class attribute naming one interface type definition per use; parameter casting
 * starts enabled in the constructor, while the not-supported-methods flag starts false.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute : Attribute
{
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        CastParameters = true;
    }

    public Type InterfaceTypeDefinition { get; }

    public bool CastParameters { get; set; }

    public bool AllowNotSupportedMethods { get; set; }
}
