using System;

using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Reporting
{
    /// <summary>
    /// Registered as a singleton through the VelveLia attribute.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public abstract class ReportController
    {
        // Обязательное для переопределения
        // Guid модуля
        public abstract Guid Guid { get; }

        // Обязательное переопределение
        // Имя модуля
        public abstract string ModuleName { get; }

        public abstract void FillObjectDescriptors(IObjectControllerDescriptorHolder holder);

        /// <summary>
        /// Defaults to the assembly of the concrete subclass, not this one.
        /// </summary>
        public virtual System.Reflection.Assembly Assembly => GetType().Assembly;

        public override string ToString()
        {
            return ModuleName;
        }
    }
}
