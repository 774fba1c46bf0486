using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Attribute for specifying if type can be resolved using dependency resolve.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveDependencyAttribute"/> class.
        /// </summary>
        /// <param name="lifetime">Specifies the instance lifetime.</param>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // The default lifetime is scoped, matching ResolveFactoryAttribute.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Specifies the instance lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Specifies the method name used for resolving dependencies via factory. Method must be of type T Method(IResolveFactory container).
        /// </summary>
        /// <remarks>
        /// When using ResolveDependencyScoped lifetime, use 'IResolveFactory#ResolveScoped'. When using ResolveDependencySingleton, 
        /// use 'IResolveFactory#ResolveGlobal'. If you want to create new instance/objects directly from container use 'IResolveFactory#Resolve'.
        /// </remarks>
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Attribute for specifying paramaters of ResolveDependencyAttribute attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveDependencyIgnoreAttribute"/> class.
        /// </summary>
        /// <param name="lifetime">Specifies the instance lifetime.</param>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Inherited = false on this attribute means derived classes do not pick up the ignore
            // setting and need their own.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Specifies the instance lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }
}
