using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        /// <summary>
        /// CastParameters defaults to true; AllowMultiple lets one class declare several contracts.
        /// </summary>
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            CastParameters = true;
        }

        /// <summary>
        /// Interface for generate factory
        /// !!!!!!!!!!Only interface types without generic are supported !!!!!!!!!!
        /// </summary>
        public Type InterfaceTypeDefinition { get; }

        /// <summary>
        /// Enable cast interface parameters to generate using inheritance
        /// Sample
        /// 
        /// if we have 
        /// public Task DoWorkAsync(List<string> items);
        /// 
        /// we can use generic file like
        /// public Task DoWorkAsync(IReadOnlyCollection<string> items);
        /// 
        /// default true
        /// </summary>
        public bool CastParameters { get; set; }

        /// <summary>
        /// Allow not support interface and right return default (null) on call
        /// 
        /// Example 
        /// interface have 2 unput methods but class support only one of them
        /// after compiling we lost error that factory do not have required methods
        /// and got runtime NotSupportedException
        /// 
        /// default false
        /// </summary>
        public bool AllowNotSupportedMethods { get; set; }
    }
}
