/*
 * Assembly-level attribute that stores a method name. The name is given once in the constructor
 * and exposed read-only through DependenciesMethod.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
	[AttributeUsage(AttributeTargets.Assembly)]
	internal sealed class ResolveAssemblyAttribute : Attribute
	{
		private string _dependenciesMethod;

		public ResolveAssemblyAttribute(string dependenciesMethod)
		{
			_dependenciesMethod = dependenciesMethod;
		}

		public string DependenciesMethod => _dependenciesMethod;
	}
}
