namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Indicates that the assembly should be scanned for the resolvable interface.
    /// </summary>
    /// <remarks>
    /// The <see cref="DependenciesMethod"/> parameter should be a static method of a static class with the next signature: Action&lt;Microsoft.Extensions.DependencyInjection.IServiceCollection&gt;.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
			DependenciesMethod = dependenciesMethod;
        }

        /// <summary>
        /// The name of a static method taking IServiceCollection, as described in the remarks.
        /// </summary>
        public string DependenciesMethod { get; }
	}
}
