/*
 * Declares internal attributes and a lifetime enum that carry dependency-resolution settings as
 * metadata. They hold data only: constructor and named arguments at each use fix the values, and
 * the code that reads them decides their effect.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class)]
sealed class ResolveFactoryAttribute : Attribute
{
	/// <summary>
	/// default! on a bool is simply false, so this flag is off unless set by name.
	/// </summary>
	public bool SkipGenerateInterface { get; set; } = default!;

	/// <summary>
	/// Set only by the constructor, which defaults to the scoped lifetime when no argument is
	/// given.
	/// </summary>
	public ResolveDependencyLifetime Lifetime { get; } = default!;

	public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
	{
		Lifetime = lifetime;
	}
}

/// <summary>
/// AllowMultiple lets one class list several contracts, one attribute each.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
sealed class ResolveFactoryContractAttribute : Attribute
{
    public Type InterfaceTypeDefinition { get; } = default!;
    public bool CastParameters { get; set; } = default!;
    public bool AllowNotSupportedMethods { get; set; } = default!;

    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition) 
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        // CastParameters starts true, unlike the other flag. A named argument `CastParameters =
        // false` still overrides it, because named arguments are applied after the constructor
        // runs.
        CastParameters = true;
    }
}

[AttributeUsage(AttributeTargets.Constructor)]
sealed class ResolveFactoryIgnoreCtorAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Parameter)]
sealed class ResolveFactoryParameterAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Parameter)]
sealed class ResolveFactoryServiceAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)] 
sealed class AsResolveFactoryParameterAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
sealed class AsResolveFactoryServiceAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
sealed class ResolveDependencyAttribute : Attribute
{
	/// <summary>
	/// default! leaves this null at runtime when it is not set, despite the non-nullable type.
	/// </summary>
	public string CustomFactoryMethodName { get; set; } = default!;

	public ResolveDependencyLifetime Lifetime { get; } = default!;

	public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
	{
		Lifetime = lifetime;
	}
}

/// <summary>
/// Inherited = false keeps derived classes from picking this up through inherited attribute lookup.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
sealed class ResolveDependencyIgnoreAttribute : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; }

    public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) => 
        Lifetime = lifetime;
}

[AttributeUsage(AttributeTargets.Assembly)]
sealed class ResolveAssemblyAttribute : Attribute
{
	public string DependenciesMethod { get; }

	public ResolveAssemblyAttribute(string dependenciesMethod)
	{
		DependenciesMethod = dependenciesMethod;
	}
}

/// <summary>
/// Members start at 1, so default(ResolveDependencyLifetime), which is 0, matches neither named
/// value.
/// </summary>
enum ResolveDependencyLifetime
{
	ResolveDependencyScoped = 1,
	ResolveDependencySingleton = 2
}
