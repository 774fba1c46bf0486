using System;
namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Service is controlled by parameter and provided (injected) with constructor call
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// This dependency service is resolved as service on service creation (injected with constructor)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AsResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Service is registered as resolve dependency.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lifetime">Lifetime scope.</param>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped unless a lifetime is given.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Service lifetime
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Switch factory method name (generated) to a custom name
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Ignore service instance(s)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lifetime">Lifetime scope.</param>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped unless a lifetime is given.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Service lifetime
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Assembly resolve dependency class generator attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="dependenciesMethod">If specified, generator creates dependency injection service extension methods with this name and uses _dependenciesMethod_ to call generated
        /// methods bound to this assmebly.</param>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            // Generated extension methods take this name, and it is used to call the methods bound
            // to this assembly.
            DependenciesMethod = dependenciesMethod;
        }

        /// <summary>
        /// Name of method in generated expression to call created services (i.e. call AddStandardServices for this component).
        /// </summary>
        public string DependenciesMethod { get; }
    }
}
