using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    ///  Attribute used to mark a class that will be resolved by dependency injection and will produce a generated factory automatically.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveFactoryAttribute"/>.
        /// </summary>
        /// <param name="lifetime">Indicates if the instance is scoped or singleton.</param>
        public ResolveFactoryAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Without an explicit argument, the lifetime is scoped; singleton must be requested.
            Lifetime = lifetime;
        }

        /// <summary>
        /// The lifetime of the dependency.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
        /// <summary>
        /// allows to skip interface generation (if it was defined elsewhere).
        /// </summary>
        public bool SkipGenerateInterface { get; set; } = false;
    }

    /// <summary>
    /// when more than one factory provides a contract, explicit declaring order is needed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveFactoryContractAttribute"/>.
        /// </summary>
        /// <param name="interfaceTypeDefinition">The type of the interface that this instance will cast to</param>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            // The type is stored as given; AllowMultiple lets one class declare several of these,
            // one per interface it serves.
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // Parameter casting is on unless the attribute usage sets CastParameters to false,
            // while AllowNotSupportedMethods keeps its default of false, so unsupported methods
            // throw unless enabled.
            CastParameters = true;
        }

        /// <summary>
        /// Interface types that declare <see cref="ResolveFactoryAttribute"/>.
        /// </summary>
        public Type InterfaceTypeDefinition { get; }
        /// <summary>
        /// allows to define explicit cast of parameters
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// <para>
        /// Defines if factory will throw an exception for not supported methods (default when not defined)
        /// or will return DependencyResolveNotSupported instance.
        /// </para>
        /// <para>
        /// <i><b>Note:</b></i> Method must have void return type so ResolveNotSupported instance can be returned.
        /// </para>
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Constructor marked will be ignored from factory generation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveFactoryIgnoreCtorAttribute"/>.
        /// </summary>
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    /// <summary>
    /// Mark constructor parameter as required for factory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveFactoryParameterAttribute"/>.
        /// </summary>
        public ResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Mark constructor parameter as requied for service resolution.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveFactoryServiceAttribute"/>.
        /// </summary>
        public ResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Mark a class or interface as a factory parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="AsResolveFactoryParameterAttribute"/>.
        /// </summary>
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Mark a class or interface as a service for resolution.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : System.Attribute
    {
        /// <summary>
        /// Constructor for <see cref="AsResolveFactoryServiceAttribute"/>.
        /// </summary>
        public AsResolveFactoryServiceAttribute()
        {
        }
    }
}
