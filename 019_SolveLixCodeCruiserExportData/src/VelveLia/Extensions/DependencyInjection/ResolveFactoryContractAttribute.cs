/*
 * Names an interface type definition for a class. A class may carry several of these attributes.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
sealed class ResolveFactoryContractAttribute: Attribute
{
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        // CastParameters starts as true, while AllowNotSupportedMethods starts as false.
        CastParameters = true;
    }

    public bool AllowNotSupportedMethods
    {
        get;
        set;
    }

    public Type InterfaceTypeDefinition
    {
        get;
    }

    public bool CastParameters { get; set; }
}
