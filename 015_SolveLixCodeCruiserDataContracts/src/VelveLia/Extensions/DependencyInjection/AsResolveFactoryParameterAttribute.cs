/*
 * Internal marker attribute without data, allowed on classes and interfaces.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	sealed class AsResolveFactoryParameterAttribute : Attribute { }
}
