using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Attribute that names the method called for custom tagging of the assembly's dependencies
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        /// <param name="dependenciesMethod">String representation of method name that should be called for
        /// custom tagging</param>
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            // Only the method name is stored, so renaming the method does not update this string.
            DependenciesMethod = dependenciesMethod;
        }

        /// <summary>
        /// String representation of method name.
        /// </summary>
        public string DependenciesMethod { get; }
    }
}
