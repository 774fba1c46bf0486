/*
 * Internal data-free marker attribute for classes and interfaces.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	sealed class AsResolveFactoryServiceAttribute : Attribute { }
}
