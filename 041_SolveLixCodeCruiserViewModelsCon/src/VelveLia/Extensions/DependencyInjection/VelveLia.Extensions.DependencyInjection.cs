/*
 * Declares marker attributes and the lifetime enum they carry; they hold only data (a lifetime, a
 * flag and an interface type) for other code to read.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class)]
internal sealed class ResolveFactoryAttribute : Attribute
{
	public bool SkipGenerateInterface { get; set; }

	public ResolveDependencyLifetime Lifetime { get; }

	/// <summary>
	/// Lifetime is fixed at construction and defaults to scoped, while SkipGenerateInterface is set
	/// as a named argument.
	/// </summary>
	public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
	{
		Lifetime = lifetime;
	}
}

/// <summary>
/// AllowMultiple lets one class name several interface definitions.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute : Attribute
{
	public Type InterfaceTypeDefinition { get; }

	public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
	{
		InterfaceTypeDefinition = interfaceTypeDefinition;
	}
}

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryParameterAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryParameterAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute : Attribute
{
	public ResolveDependencyLifetime Lifetime { get; }

	public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
	{
		Lifetime = lifetime;
	}
}

internal enum ResolveDependencyLifetime
{
	/// <summary>
	/// Numbering starts at 1, so default(ResolveDependencyLifetime), which is 0, matches neither
	/// member.
	/// </summary>
	ResolveDependencyScoped = 1,
	ResolveDependencySingleton = 2
}
