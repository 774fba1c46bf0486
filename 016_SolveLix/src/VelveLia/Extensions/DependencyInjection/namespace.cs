namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// If this attribute is used for class, factory will be generated for this class and instances of this class will be injected to main class ctor automatically
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Scoped lifetime is the default unless a lifetime is passed.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }

        public bool SkipGenerateInterface { get; set; }
        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// If this attribute is used for class, factory will be generated for this class with properties from the specified in attribute interface  
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// CastParameters starts true; AllowMultiple lets one class get factories for several
        /// interfaces.
        /// </summary>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            this.InterfaceTypeDefinition = interfaceTypeDefinition;
            this.CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }
        public bool CastParameters { get; set; }
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// If this attribute is used for class ctor, this ctor will be ignored by generator. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }

    /// <summary>
    /// If this attribute is used for ctor parameter of the service, factory stop resolving execution to generate new instance and will resolve dependency with passed value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }

    /// <summary>
    /// Factory stops resolving execution to generate new instance and will resolve dependencies with passed service instances in this parameter.
    /// Overloaded version of the ResolveFactoryParameterAttribute for service
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }

    /// <summary>
    /// If this attribute is used for class, instance of this class will be passed to the factory method with ResolveFactoryParameterAttribute  
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
    }

    /// <summary>
    /// If this attribute is used for class, instance of this class will be passed to the factory method with ResolveFactoryServiceAttribute 
    /// Overloaded version of the AsResolveFactoryParameterAttribute for service
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
    }

    /// <summary>
    /// Using this attribute for the class you can regulate lifetime of the service
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// Without an argument the service is registered as scoped.
        /// </summary>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }


        public ResolveDependencyLifetime Lifetime { get; }
        /// <summary>
        /// Null means no custom factory method is used.
        /// </summary>
        public string? CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Using this attribute for the class you can explicitly regulate lifetime of the generated factories service
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Inherited is false, so a derived class is not excluded by its base's attribute.
        /// </summary>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Using this attribute for assembly you can automatically register all generated services and services marked with ResolveDependencyAttribute attribute 
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        private readonly string? _dependenciesMethod;

        /// <summary>
        /// Names the method generated to register this assembly's dependencies.
        /// </summary>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string? DependenciesMethod => _dependenciesMethod;
    }

    /// <summary>
    /// Values start at 1, so a zero default matches no lifetime.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2,
    }
}
