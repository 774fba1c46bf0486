/*
 * Chooses the editing template for an input value editor from the item's exact runtime type. Each
 * of the four editor types maps to one template property, and those properties are filled in from
 * outside before use. A null item, an unmapped type or an unset template property falls back to
 * the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Screen.Tabs
{
    public sealed class InputEditDataTemplateSelector : DataTemplateSelector
    {
        public InputEditDataTemplateSelector() { }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null) { return base.SelectTemplate(null, container); }

            var type = item.GetType();
            DataTemplate template = null;

            // InputTemplates

            if (type == typeof(SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors.ConstantInputValueEditor))
            {
                template = ConstantTemplate;
            }

            if (type == typeof(SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors.RegionLinkInputValueEditor))
            {
                template = RegionLinkTemplate;
            }

            if (type == typeof(SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors.GlobalContextLinkInputValueEditor))
            {
                template = GlobalContextLinkTemplate;
            }

            if (type == typeof(SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors.DefaultValueInputValueEditor))
            {
                template = DefaultValueTemplate;
            }

            // The base selector is also used when the type matched but its template property was
            // left null.
            return template ?? base.SelectTemplate(item, container);
        }

        public DataTemplate ConstantTemplate { get; set; }
        public DataTemplate RegionLinkTemplate { get; set; }
        public DataTemplate GlobalContextLinkTemplate { get; set; }
        public DataTemplate DefaultValueTemplate { get; set; }

    }
}
