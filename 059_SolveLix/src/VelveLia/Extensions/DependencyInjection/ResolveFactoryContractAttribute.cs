/*
 * Names the interface type a factory class is tied to, and may be repeated on one class.
 * CastParameters starts true, while AllowNotSupportedMethods starts false unless set where the
 * attribute is applied.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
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
}
