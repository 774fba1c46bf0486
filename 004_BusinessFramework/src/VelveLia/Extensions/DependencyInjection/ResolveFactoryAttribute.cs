/*
 * Class attribute that records a lifetime, scoped by default, and a SkipGenerateInterface flag
 * that stays false unless it is set.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class ResolveFactoryAttribute : Attribute
	{
		public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) => Lifetime = lifetime;

		public ResolveDependencyLifetime Lifetime { get; }

		public bool SkipGenerateInterface { get; set; }
	}
}
