/*
 * Marker attribute with no data, allowed only on constructors.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Constructor)]
	internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
	{
	}
}
