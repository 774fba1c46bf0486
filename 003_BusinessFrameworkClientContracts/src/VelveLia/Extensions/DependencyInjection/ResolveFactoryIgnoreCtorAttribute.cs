/*
 * Marker attribute with no data that can be placed only on constructors.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Constructor)]
internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
{
	public ResolveFactoryIgnoreCtorAttribute()
	{
	}
}
