using System.ComponentModel;
using SolveLix.CodeCruiser.Windows.Contracts.Views;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.Windows.Contracts.Services;

/// <summary>
/// Shows the browsable properties. A property is read-only when its descriptor says so, when the
/// edited item is a system item, and the name also when the item's name may not change.
/// </summary>
public sealed class PropertyGridProvider : IPropertyGridProvider
{
    public bool IsReadOnly(object obj, PropertyDescriptor propertyDescriptor)
    {
        return propertyDescriptor.IsReadOnly
               || obj is IModelProperties properties
               && (properties.IsSystem || propertyDescriptor.Name == nameof(IModelProperties.Name) && properties.IsNameReadOnly);
    }

    public bool IsVisible(PropertyDescriptor propertyDescriptor)
    {
        return propertyDescriptor.IsBrowsable;
    }
}
