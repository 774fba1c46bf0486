/*
 * Declares attributes that describe how a class is exposed through factories: a class-level
 * lifetime, one or more contract interfaces, and markers on constructors, parameters and types.
 * They hold settings and mark declarations only; none of them performs any resolution itself.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{

    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// When no lifetime is passed, scoped is used.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Per Accedere alle informazioni del lifetime
        /// </summary>
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; } = false;
    }

    /// <summary>
    /// AllowMultiple lets one class name several contract interfaces, one attribute each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts true and must be set to false explicitly to turn it off.
            // AllowNotSupportedMethods starts false.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }

    }


    /// <summary>
    /// Marks a single constructor; it carries no settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {

        }
    }

    /// <summary>
    /// The parameter markers carry no data. Their only effect is to tag a constructor parameter as
    /// a parameter or as a service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {

        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {

        }
    }


    #region Identity Proxy

    /// <summary>
    /// Unlike the parameter markers, these go on a class or interface itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }


    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {
        }
    }
    #endregion


}
