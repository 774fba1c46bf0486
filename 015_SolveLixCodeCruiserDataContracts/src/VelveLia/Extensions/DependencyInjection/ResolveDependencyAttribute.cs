/*
 * Internal attribute for classes and interfaces holding a lifetime, scoped unless given, and a
 * settable custom factory method name.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	sealed class ResolveDependencyAttribute : Attribute
	{
		public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		public ResolveDependencyLifetime Lifetime { get; }

        public string CustomFactoryMethodName { get; set; }
	}
}
