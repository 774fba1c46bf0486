/*
 * Declares attributes and a lifetime enum for marking classes, interfaces, constructors,
 * parameters and the assembly for dependency and factory resolution. The attributes only carry
 * settings: lifetimes, a contract interface type, flags and a method name string, with no
 * behaviour of their own. No type here has an access modifier, so each one is internal to the
 * assembly that compiles this file.
 */
using VelveLia.Extensions.DependencyInjection;
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// When no argument is given, the lifetime defaults to scoped.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }
        public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// CastParameters starts as true and AllowNotSupportedMethods as false unless set where the
        /// attribute is used. AllowMultiple lets one class name several contract interfaces.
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

    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }
        public ResolveDependencyLifetime Lifetime { get; }
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited is false, so the mark applies only to the class that carries it, not to classes
    /// derived from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }
        public ResolveDependencyLifetime Lifetime { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        #region Private Fields

        private string dependenciesMethod;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The method name is stored exactly as given, with no check that it is non-null or names
        /// an existing method.
        /// </summary>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.dependenciesMethod = dependenciesMethod;
        }

        #endregion Public Constructors

        #region Public Properties

        public string DependenciesMethod => this.dependenciesMethod;

        #endregion Public Properties
    }

    /// <summary>
    /// Members start at 1, so the default value 0 matches no named lifetime;
    /// ResolveDependencySingleton is 2.
    /// </summary>
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton,
    }


}
