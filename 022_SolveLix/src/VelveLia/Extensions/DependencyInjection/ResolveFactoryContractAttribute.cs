using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Factory attribute that replaces IResolveFactory usage
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        /// <param name="interfaceTypeDefinition">Implemented interface type definition</param>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            // The type is stored as given, and no check is made that it is an interface or a
            // generic definition.
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // Parameter casting is on by default, so it has to be set false explicitly to require
            // exact parameter types.
            CastParameters = true;
        }

        /// <summary>
        /// Type definition of service that should be resolved using factor
        /// </summary>
        public Type InterfaceTypeDefinition { get; }

        /// <summary>
        /// Specifies if every factory method parameter should be tried to cast to activated object constructor parameter
        /// type if types are not same.
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// Specifies if contract implementation not supported methods are allowed.
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }
}
