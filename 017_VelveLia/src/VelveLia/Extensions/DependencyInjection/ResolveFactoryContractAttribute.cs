/*
 * Class attribute, repeatable on one class, naming an interface type definition;
 * AllowNotSupportedMethods defaults to false.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        public Type InterfaceTypeDefinition { get; }
        public bool CastParameters { get; set; }
        public bool AllowNotSupportedMethods { get; set; }

        public ResolveFactoryContractAttribute(
            Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // Set here so CastParameters is true unless a usage explicitly sets it false; the bool
            // property alone would otherwise default to false.
            CastParameters = true;
        }
    }
}
