/*
 * Marker attribute with no data, allowed only on classes and interfaces.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	internal sealed class AsResolveFactoryParameterAttribute : Attribute
	{
	}
}
