/*
 * Marker attribute with no data, allowed only on parameters.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ResolveFactoryParameterAttribute : Attribute
	{
	}
}
