/*
 * Declares a repeatable class attribute that names an interface type. CastParameters starts true
 * and AllowNotSupportedMethods starts false, and both can be set in attribute syntax.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// AllowMultiple lets one class carry several contracts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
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
}
