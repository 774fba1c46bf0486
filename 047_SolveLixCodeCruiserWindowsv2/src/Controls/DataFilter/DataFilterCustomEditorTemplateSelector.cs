/*
 * Picks the value editor template for a filter row. Reference-link, enum and permission
 * definitions get the ReferenceEditor, EnumEditor and PermissionEditor templates, found by
 * resource lookup from the container, and fall back to the base selector when the resource is
 * missing. Any other item goes straight to the base selector.
 */
namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter;

using System.Windows;
using System.Windows.Controls;

internal sealed class DataFilterCustomEditorTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is PropertyDefinitions.RefLinkItemPropertyDefinition)
        {
            return GetTemplateFromResource(container, "ReferenceEditor") ?? base.SelectTemplate(item, container);
        }

        if (item is PropertyDefinitions.EnumLinkItemPropertyDefinition)
        {
            return GetTemplateFromResource(container, "EnumEditor") ?? base.SelectTemplate(item, container);
        }

        if (item is PropertyDefinitions.PermissionItemPropertyDefinition)
        {
            return GetTemplateFromResource(container, "PermissionEditor") ?? base.SelectTemplate(item, container);
        }

        // If item is any other type: call base function to return the value from ItemTemplate property of the control
        return base.SelectTemplate(item, container);
    }

    private static DataTemplate? GetTemplateFromResource(DependencyObject container, object key)
    {
        // TryFindResource searches upward from the container and returns null when the key is
        // absent. The cast requires the container to be a FrameworkElement.
        return ((FrameworkElement)container).TryFindResource(key) as DataTemplate;
    }
}
