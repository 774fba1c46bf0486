using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies interface contract that is implemented by resolver factory
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveFactoryContractAttribute"/> class.
        /// </summary>
        /// <param name="interfaceTypeDefinition">The interface type definition.</param>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            // Stored as given, with no check that the type is an interface or a generic
            // definition.
            this.InterfaceTypeDefinition = interfaceTypeDefinition;
            // Casting stays on unless the attribute sets CastParameters to false; AllowMultiple
            // lets one class declare several contracts.
            this.CastParameters = true; // default is casting parameters
        }

        /// <summary>
        /// Gets the interface type definition.
        /// </summary>
        public Type InterfaceTypeDefinition { get; }

        /// <summary>
        /// Gets or sets a value indicating whether method parameters should be casted to compatible interface parameters.
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether interface methods without exact match in factory class should be skipped generation or not
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }
}
