using System;
using System.Text;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Starts at 1, so default(ResolveDependencyLifetime) is 0 and matches neither named lifetime.
    /// </summary>
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }

    /// <summary>
    /// When add to class, 
    /// generate ResolveObjectFactory implementation for target class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// The lifetime defaults to scoped when the attribute is written without arguments.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Factory dependency lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Skip interface generation for factory.
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// Generate interface implementation for target type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// CastParameters is switched on here, so it is true unless the attribute usage sets it to
        /// false.
        /// </summary>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;

            CastParameters = true;
        }

        /// <summary>
        /// Interface type definition.
        ///  Example typeof(IGenericType).
        /// </summary>
        public Type InterfaceTypeDefinition { get; }

        /// <summary>
        /// When true, cast parameters to generated methods.
        /// Example, when interface method signature is:
        /// void WriteText(Encoding encoding)
        /// and type signature is:
        /// void WriteText(object encoding)
        /// Generated signature is cast (Encoding)encoding;
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// Allow not supported methods.
        /// Throw exception when call not supported method.
        /// Works only for generics without concrete type parameter.
        /// When skip generation of method with open generic method parameter,
        /// Example:
        /// IContractA<IContractB>
        /// ContractA<IContractB, IContractC>
        /// Resulting method signature "void Foo (IContractB obj)
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Ignore constructor for factory generation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    /// <summary>
    /// Define constructor parameter to be passed as factory method parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Define constructor parameter to be passed as service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Define parameter as parameter.(Force define parameter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Define parameter as service (Force define parameter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Generate dependency in service colections with specific lifetime.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// As with the factory attribute, the lifetime defaults to scoped when left out.
        /// </summary>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Dependency lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Custom factory method reference.
        /// Method signature is static void ({typeRoot} Dependency, IServiceCollection services).
        /// Additionally ResolveContext can be used as next parameter in signature to pass current context.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Ignore dependency when generate dependency code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Inherited = false on this attribute means a derived class is not ignored just because
        /// its base class is.
        /// </summary>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Dependency lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Specify resoling for assembly dependency.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Holds the name of a method as a string; nothing here checks that such a method exists.
        /// </summary>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            DependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get; }
    }
}
