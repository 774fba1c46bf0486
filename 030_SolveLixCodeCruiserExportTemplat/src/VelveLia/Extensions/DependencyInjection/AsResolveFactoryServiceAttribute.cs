namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Data type should be handled as factory service
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
	}
}
