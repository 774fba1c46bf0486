namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Indicates that the parameter is a Factory parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }
}
