/*
 * Internal class attribute, not inherited by subclasses, holding a lifetime that defaults to
 * scoped.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	sealed class ResolveDependencyIgnoreAttribute : Attribute
	{
		public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		public ResolveDependencyLifetime Lifetime { get; }
	}
}
