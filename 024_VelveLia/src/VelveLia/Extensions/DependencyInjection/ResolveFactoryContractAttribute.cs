using System;
using System.Linq;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Marks a class to generate a derived from the specified base interface. Each parameter of the derived type constructor is a parameter of the base interface constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// Construct a new object of <see cref="ResolveFactoryContractAttribute"/> class.
        /// </summary>
        /// <param name="interfaceTypeDefinition"></param>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            // Holds the open generic interface from which the derived factory contract is built.
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // Casting is on by default; set CastParameters to false to turn it off.
            CastParameters = true;
        }

        /// <summary>
        /// Gets the base interface definition
        /// </summary>
        public Type InterfaceTypeDefinition { get; }

        /// <summary>
        /// Gets or sets a flag indicates that the method generates constructor parameters cast directly to a type that factory accepts a service factory method.
        /// <para>Works for parameters that have <see cref="ResolveFactoryServiceAttribute"/> attribute only.</para>
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// Gets or sets a flag indicates that the method generates NotSupported exception body for not supported method.
        /// <para>Works if a body of the base interface method is missing only.</para>
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }
}
