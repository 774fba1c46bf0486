using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies constructor parameter that should get value from factory method parameter instead of resolver external dependency
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }
}
