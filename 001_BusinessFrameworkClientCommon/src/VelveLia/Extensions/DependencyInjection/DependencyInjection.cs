/*
 * Declares attribute types for dependency registration and factory generation; each only stores
 * its settings and has no behavior of its own. Type-level markers give classes and interfaces a
 * lifetime, scoped by default, or exclude them. Factory markers describe a factory class, the
 * interfaces it should fulfil and the constructor to skip. Parameter-level and type-level markers
 * tag arguments and types as parameters or services.
 */
using System;
using System.Dynamic;
using System.Reflection;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class ResolveFactoryAttribute : Attribute
	{
		/// <summary>
		/// The lifetime defaults to scoped when the attribute is written without arguments.
		/// </summary>
		public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		public ResolveDependencyLifetime Lifetime { get; }

		/// <summary>
		/// A named property, false unless set in the attribute usage.
		/// </summary>
		public bool SkipGenerateInterface { get; set; }
	}

	/// <summary>
	/// AllowMultiple lets one class carry several contracts, one per interface type definition.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class ResolveFactoryContractAttribute : Attribute
	{
		public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
		{
			InterfaceTypeDefinition = interfaceTypeDefinition;

			// CastParameters starts true while AllowNotSupportedMethods starts false, so turning
			// casting off needs an explicit CastParameters = false.
			CastParameters = true;
		}

		public Type InterfaceTypeDefinition { get; }

		public bool CastParameters { get; set; }

		public bool AllowNotSupportedMethods { get; set; }
	}

	[AttributeUsage(AttributeTargets.Constructor)]
	internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ResolveFactoryParameterAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ResolveFactoryServiceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	internal sealed class AsResolveFactoryParameterAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	internal sealed class AsResolveFactoryServiceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	internal sealed class ResolveDependencyAttribute : Attribute
	{
		public ResolveDependencyAttribute(
			ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		public ResolveDependencyLifetime Lifetime { get; }
		/// <summary>
		/// Null unless set as a named property.
		/// </summary>
		public string CustomFactoryMethodName { get; set; }
	}

	/// <summary>
	/// Inherited = false means a derived class does not pick up this marker from its base class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	internal sealed class ResolveDependencyIgnoreAttribute : Attribute
	{
		public ResolveDependencyIgnoreAttribute(
			ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		public ResolveDependencyLifetime Lifetime { get; }
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	internal sealed class ResolveAssemblyAttribute : Attribute
	{
		/// <summary>
		/// Stored as given, including null, and exposed read-only through DependenciesMethod.
		/// </summary>
		private readonly string dependenciesMethod;

		public ResolveAssemblyAttribute(string dependenciesMethod)
		{
			this.dependenciesMethod = dependenciesMethod;
		}

		public string DependenciesMethod => dependenciesMethod;
	}
}
