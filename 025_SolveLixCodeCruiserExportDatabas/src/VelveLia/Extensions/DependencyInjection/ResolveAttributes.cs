/*
 * Declares attributes that mark classes, interfaces, constructors, parameters and the assembly
 * with dependency-resolution options. Each one only stores its constructor arguments and settable
 * flags and does no work itself. Wherever a constructor takes a lifetime, it defaults to
 * ResolveDependencyScoped.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Adds to constructor list of DependencyFactory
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
    /// Adds to IDependencyFactory
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// The interface type is stored as given, with no check that it is an interface or a
        /// generic definition. CastParameters starts true, while AllowNotSupportedMethods stays
        /// false unless set. AllowMultiple lets one class carry several of these attributes.
        /// </summary>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Ignore constructor in <see cref="ResolveFactoryAttribute"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }

    /// <summary>
    /// This is a marker with no members, so its presence on a parameter is the only information it
    /// carries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }

    /// <summary>
    /// This marker applies to classes and interfaces and has no members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
    }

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
    /// Inherited is false, so reflection that includes inherited attributes does not report this
    /// one on a class derived from a marked base.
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
    /// Attribute to mark methods to generate dependencies configuration
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// The name is set once in the constructor and exposed read-only through
        /// DependenciesMethod; a null or empty name is stored as given.
        /// </summary>
        private readonly string _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod => _dependenciesMethod;
    }

    /// <summary>
    /// No member has the value 0, so default(ResolveDependencyLifetime) is not one of the named
    /// lifetimes.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
