/*
 * Attribute that can be repeated on a class, naming an interface type definition; parameter
 * casting defaults to on and not-supported methods default to off.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute(Type interfaceTypeDefinition) : Attribute
{
    public Type InterfaceTypeDefinition { get; } = interfaceTypeDefinition;
    public bool CastParameters { get; set; } = true;
    public bool AllowNotSupportedMethods { get; set; } = false;
}
