/*
 * Repeatable class attribute naming a contract interface type. CastParameters starts true because
 * the constructor sets it, while AllowNotSupportedMethods stays false unless set.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute : Attribute
{
    ///<param name="interfaceTypeDefinition">type of interface with using [AsResolveFactoryParameter] & [AsResolveFactoryService]</param>
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        CastParameters = true;
    }

    public Type InterfaceTypeDefinition { get; }
    public bool CastParameters { get; set; }
    public bool AllowNotSupportedMethods { get; set; }
}
