using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    /// <summary>
    /// The properties pane: a grid holding the property grid that edits the selected property set
    /// (the Content of the first of a selection). Its DataContext, the properties explorer, gives
    /// the editors the resource manager.
    /// </summary>
    public sealed class PropertySetGridView : UserControl
    {
        public static readonly DependencyProperty PropertySetProperty = DependencyProperty.Register(
            "PropertySet", typeof(IEnumerable<IPropertiesDecorator>), typeof(PropertySetGridView),
            new PropertyMetadata(null, (d, e) => ((PropertySetGridView)d).Show((e.NewValue as IEnumerable<IPropertiesDecorator>)?.FirstOrDefault())));

        private readonly CustomPropertyGrid _propertyGrid = new CustomPropertyGrid();

        public PropertySetGridView()
        {
            var grid = new Grid();
            grid.Children.Add(_propertyGrid);
            Content = grid;
        }

        /// <summary>
        /// The grid's Item is bound to the set's Content, so that the grid can rebuild itself by
        /// binding it again when a complex property changes.
        /// </summary>
        private void Show(IPropertiesDecorator properties)
        {
            if (properties == null)
                _propertyGrid.ClearValue(CustomPropertyGrid.ItemProperty);
            else
                _propertyGrid.SetBinding(CustomPropertyGrid.ItemProperty, new Binding(nameof(IPropertiesDecorator.Content)) { Source = properties, Mode = BindingMode.OneWay });
        }
    }
}
