using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies constructor parameter that should be resolved using generated resolver
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }
}
