/*
 * Internal class attribute holding a lifetime, scoped by default, and a settable flag to skip
 * interface generation.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class)]
	sealed class ResolveFactoryAttribute : Attribute
	{
		public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; }
    }
}
