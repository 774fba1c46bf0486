/*
 * Assembly-level attribute carrying one string, a dependencies method name, fixed at construction.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Assigned only in the constructor, with no null check, so a null argument is kept as
        /// null.
        /// </summary>
        string dependenciesMethod_;

        public string DependenciesMethod => dependenciesMethod_;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            dependenciesMethod_ = dependenciesMethod;
        }
    }
}
