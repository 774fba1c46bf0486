/*
 * Declares internal attributes that tag classes, interfaces, constructors, parameters and the
 * assembly with resolution data: lifetimes, factory contract interfaces, a custom factory method
 * name and an assembly-level method name. Each attribute only stores the values it is given;
 * several are pure markers whose presence is their only data.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Only valid on classes; with no argument the lifetime is scoped, and SkipGenerateInterface
    /// stays false unless set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// May be applied several times to one class, once per interface type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts true, while AllowNotSupportedMethods keeps its default of
            // false.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// This and the next four attributes hold no data; only their presence on a constructor,
    /// parameter, class or interface carries meaning.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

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

    /// <summary>
    /// Allowed on classes and interfaces; the lifetime defaults to scoped, and
    /// CustomFactoryMethodName stays null unless set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited = false, so reflection on a subclass of a tagged class does not report this
    /// attribute.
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
    /// Applies to the whole assembly and keeps the method name as a plain string, which nothing
    /// here checks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            DependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get; }
    }

    /// <summary>
    /// Members start at 1, so default(ResolveDependencyLifetime), which is 0, matches neither of
    /// them.
    /// </summary>
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
