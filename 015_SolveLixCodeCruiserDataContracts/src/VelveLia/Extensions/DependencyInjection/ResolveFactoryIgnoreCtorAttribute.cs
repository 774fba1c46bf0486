/*
 * Internal marker attribute without data, for constructors only.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Constructor)]
	sealed class ResolveFactoryIgnoreCtorAttribute : Attribute 
	{

	}
}
