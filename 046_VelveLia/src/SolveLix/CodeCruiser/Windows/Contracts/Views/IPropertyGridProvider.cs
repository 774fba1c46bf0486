/*
 * Singleton-resolved contract telling a property grid which properties to show and, for each
 * object, which ones are read-only.
 */
using System.ComponentModel;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Windows.Contracts.Views;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IPropertyGridProvider
{
    bool IsReadOnly(object obj, PropertyDescriptor propertyDescriptor);

    bool IsVisible(PropertyDescriptor propertyDescriptor);
}
