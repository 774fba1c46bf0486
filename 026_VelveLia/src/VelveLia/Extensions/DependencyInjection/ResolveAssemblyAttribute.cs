using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies that assebly resolver is used (services with this attribute will be resolved using method instead of default resolve class)
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor, so the method name stays fixed for the attribute's
        /// lifetime.
        /// </summary>
        private readonly string _dependenciesMethod;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveAssemblyAttribute"/> class.
        /// </summary>
        /// <param name="dependenciesMethod">The dependencies method.</param>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this._dependenciesMethod = dependenciesMethod;
        }

        /// <summary>
        /// Read-only view of the name given to the constructor; it may be null or empty if that is
        /// what was passed.
        /// </summary>
        public string DependenciesMethod => this._dependenciesMethod;
    }
}
