/*
 * Class-only attribute that records a lifetime, scoped by default. Because Inherited is false,
 * reflection on derived classes does not find it.
 */
using VelveLia.Extensions.DependencyInjection;

using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ResolveDependencyIgnoreAttribute : Attribute
{
	public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) => Lifetime = lifetime;

	public ResolveDependencyLifetime Lifetime { get; }
}
