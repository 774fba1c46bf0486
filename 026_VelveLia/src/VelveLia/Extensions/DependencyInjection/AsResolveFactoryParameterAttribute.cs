using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Marks class or interface as a service that should overriden by service from resolver factory method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
    }
}
