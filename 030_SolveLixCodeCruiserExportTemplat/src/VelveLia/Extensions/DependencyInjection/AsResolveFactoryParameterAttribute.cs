namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Data type should be handled as factory parameter
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
	{
    }
}
