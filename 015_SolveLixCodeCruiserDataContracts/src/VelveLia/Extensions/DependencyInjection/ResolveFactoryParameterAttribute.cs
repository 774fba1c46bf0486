/*
 * Internal marker attribute without data, for parameters.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Parameter)]
	sealed class ResolveFactoryParameterAttribute : Attribute { }
}
