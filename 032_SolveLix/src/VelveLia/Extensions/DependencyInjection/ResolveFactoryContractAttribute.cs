/*
 * Class attribute naming an interface type; AllowMultiple = true lets one class carry several
 * instances.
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
            // CastParameters starts true and needs an explicit false; AllowNotSupportedMethods
            // stays false unless set.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }
    }
}
