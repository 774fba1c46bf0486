using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Marks class or interface to be resolved using resolver factory generator
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {

    }
}
