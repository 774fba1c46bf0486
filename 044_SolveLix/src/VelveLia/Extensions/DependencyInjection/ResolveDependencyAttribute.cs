using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    ///  Attribute used to mark a class or interface that will be resolved by dependency injection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveDependencyAttribute"/>.
        /// </summary>
        /// <param name="lifetime">Indicates if the instance is scoped or singleton.</param>
        public ResolveDependencyAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // The scoped lifetime is the default here as well, which keeps this marker consistent
            // with the factory marker.
            Lifetime = lifetime;
        }

        /// <summary>
        /// The lifetime of the dependency.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// The name of the custom factory method.  If not defined, will use the name of the method
        /// on the interface.
        /// </summary>
        public string? CustomFactoryMethodName { get; set; } = null;
    }

    /// <summary>
    /// Prevents registration of classes extended from marked class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveDependencyIgnoreAttribute"/>.
        /// </summary>
        public ResolveDependencyIgnoreAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // The lifetime is recorded even though this marker blocks registration. Inherited is
            // false, so the marker applies to the class that carries it and is not passed down by
            // reflection to subclasses.
            Lifetime = lifetime;
        }

        /// <summary>
        /// The lifetime of the dependency.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Describes the type of function that will resolve dependencies in an assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Constructor for <see cref="ResolveAssemblyAttribute"/>.
        /// </summary>
        /// <param name="dependenciesMethod">The dependency method used for adding in <see cref="IServiceCollection"/> instance.</param>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            // The method name is kept as a plain string and is not checked here; a
            // namespace-qualified name is allowed when name-to-type transformations are in use.
            DependenciesMethod = dependenciesMethod;
        }

        /// <summary>
        /// <para>
        /// Identifies the type of dependency to use when adding to <see cref="IServiceCollection"/> instance.
        /// </para>
        /// <para>
        /// If Name to Type Transformations are being used, this value should be in that format.
        /// </para>
        /// <para>
        /// Example (no namespace): <code>ResolveRegisterAssemblyMethod</code>
        /// Example (namespace): <code>DependencyName.ExtensionName.ResolveRegisterAssemblyMethod</code>
        /// </para>
        /// </summary>
        public string DependenciesMethod { get; }
    }

    /// <summary>
    /// Dependency resolution lifetime
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        /// <summary>
        /// Indicates the dependency resolution will fall under the scope lifetime.
        /// </summary>
        ResolveDependencyScoped = 1,
        /// <summary>
        /// Indicates the dependency resolution will fall under the singleton lifetime.
        /// </summary>
        ResolveDependencySingleton = 2
    }
}
