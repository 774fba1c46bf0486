/*
 * Marks an interface with a scoped or singleton dependency lifetime; the attribute is not
 * inherited, so each interface carries its own.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Interface, Inherited = false)]
internal sealed class ResolveDependencyAttribute : global::System.Attribute
{
	public ResolveDependencyLifetime Lifetime { get; }

	public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime)
	{
		this.Lifetime = lifetime;
	}
}
internal enum ResolveDependencyLifetime
{
    /// <summary>
    /// Lifetimes start at 1, so a default value of 0 is neither.
    /// </summary>
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2
}
