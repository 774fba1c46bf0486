/*
 * Internal attributes that mark parameters, classes, interfaces and assemblies for dependency
 * resolution. They only carry data and contain no resolution logic. The parameter, class and
 * interface markers are empty. The dependency attributes record a lifetime, and the assembly
 * attribute records a method name.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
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
   
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// When omitted, the lifetime defaults to ResolveDependencyScoped. CustomFactoryMethodName
        /// is optional and is set as a named argument after construction.
        /// </summary>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        public string CustomFactoryMethodName { get; set; }
    }


    /// <summary>
    /// Because Inherited is false, a subclass of a marked class does not carry this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
        
        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Applied at assembly level with the assembly: target. It keeps the method name exactly as
    /// given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        private string dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod => dependenciesMethod;
    }
}
