using System;
namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Factory to create instance of this service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lifetime"></param>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped unless a lifetime is given.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Resolve factory lifetime
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// skip generation interface i&lt;FactoryTypeName&gt; for factory.
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// Accessor(s) for instance of this service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;

            // Casting of parameters is on by default and must be turned off explicitly.
            CastParameters = true;
        }

        /// <summary>
        /// Service interface type definition
        /// </summary>
        public Type InterfaceTypeDefinition { get; }

        /// <summary>
        /// cast resolve factory parameters to service dependencies
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// If not all of interface methods are supported, i.e. we have declared interface methods in contract interface,
        /// that contract service didn't implement, then the service does not support all methods. Null or exception will be thrown
        /// at runtime. 
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Ignore constructor in accessor(s).
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    /// <summary>
    /// Service is controlled by parameter and provided (injected) with constructor call
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResolveFactoryParameterAttribute()
        {

        }
    }

    /// <summary>
    /// This dependency service is resolved as service on service creation (injected with constructor)
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResolveFactoryServiceAttribute()
        {

        }
    }
}
