using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies the assembly level method for dependency registration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {

        /// <summary>
        /// Only the method name is kept here as a string; nothing checks that such a method exists.
        /// </summary>
        private readonly string _dependenciesMethod;

        /// <summary>
        /// Defines method used to assemble class dependencies.
        /// </summary>
        /// <param name="dependenciesMethod">Assembly method name with IResolveFactoryCollection.</param>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            // A null or misspelled name is stored unchecked and only fails when something looks up
            // the method.
            _dependenciesMethod = dependenciesMethod;
        }

        /// <summary>
        /// Defined method name used to assemble class dependencies.
        /// </summary>
        public string DependenciesMethod => _dependenciesMethod;
    }

    /// <summary>
    /// Lifetime options for services and factories.
    /// </summary>
    enum ResolveDependencyLifetime
    {
        /// <summary>
        /// Scoped instance resolve.
        /// </summary>
        ResolveDependencyScoped = 1,
        /// <summary>
        /// Singleton instance resolve.
        /// </summary>
        ResolveDependencySingleton = 2
    }
}
