/*
 * Repeatable internal class attribute naming an interface type definition, with CastParameters
 * true by default and AllowNotSupportedMethods false unless set.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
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
