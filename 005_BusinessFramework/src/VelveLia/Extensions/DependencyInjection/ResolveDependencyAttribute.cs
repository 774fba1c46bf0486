using System;

namespace VelveLia.Extensions.DependencyInjection
{

    /// <summary>
    /// Marks a type for container registration, scoped by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Per Accedere alle informazioni del lifetime
        /// </summary>
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Nome della factory da utilizzare per risolvere la dipendenza
        /// Utile nel caso non si volesse rinominare il metodo di resolve factory
        /// </summary>
        public string CustomFactoryMethodName { get; set; } = null;

    }

    /// <summary>
    /// Inherited is false, so derived classes are still registered unless they carry this attribute
    /// too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Per Accedere alle informazioni del lifetime
        /// </summary>
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public ResolveDependencyLifetime Lifetime { get; }
    }
}
