/*
 * Internal data-free marker attribute placed on parameters.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Parameter)]
	sealed class ResolveFactoryServiceAttribute : Attribute { }
}
