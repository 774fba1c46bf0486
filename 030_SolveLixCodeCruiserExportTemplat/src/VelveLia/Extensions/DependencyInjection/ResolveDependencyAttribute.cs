namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Indicates that the class should be resolved from IoC.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
	{
		/// <summary>
		/// With no argument the lifetime is scoped; pass the singleton value to change it.
		/// </summary>
		public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
		{
			Lifetime = lifetime;
		}

		/// <summary>
		/// Resolve dependency lifetime
		/// </summary>
		public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Custom resolve method name
        /// </summary>
		public string CustomFactoryMethodName { get; set; }
    }
}
