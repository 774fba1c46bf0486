using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    /// <summary>
    /// The properties pane: a grid holding, for each property set of the selection, its name and
    /// the property grid that edits its Content. Its DataContext, the properties explorer, gives
    /// the editors the resource manager.
    /// </summary>
    public sealed class PropertySetGridView : UserControl
    {
        public static readonly DependencyProperty PropertySetProperty = DependencyProperty.Register(
            "PropertySet", typeof(IEnumerable<IPropertiesDecorator>), typeof(PropertySetGridView),
            new PropertyMetadata(null, (d, e) => ((PropertySetGridView)d).Show(e.NewValue as IEnumerable<IPropertiesDecorator>)));

        private readonly Grid _grid = new Grid();

        /// <summary>
        /// The first set's grid stays in the pane; the main window gives it the property grid provider.
        /// </summary>
        private readonly CustomPropertyGrid _propertyGrid = new CustomPropertyGrid();

        public PropertySetGridView()
        {
            _grid.Children.Add(_propertyGrid);
            Content = _grid;
        }

        /// <summary>
        /// Each grid's Item is bound to its set's Content, so that the grid can rebuild itself by
        /// binding it again when a complex property changes.
        /// </summary>
        private void Show(IEnumerable<IPropertiesDecorator> propertySets)
        {
            var sets = propertySets?.ToArray() ?? new IPropertiesDecorator[0];
            _grid.Children.Clear();
            _grid.RowDefinitions.Clear();
            _propertyGrid.ClearValue(CustomPropertyGrid.ItemProperty);
            if (sets.Length == 0)
                _grid.Children.Add(_propertyGrid);
            for (var i = 0; i < sets.Length; i++)
            {
                var header = new TextBlock { Text = sets[i].Name, FontWeight = FontWeights.Bold };
                var propertyGrid = i == 0 ? _propertyGrid : new CustomPropertyGrid { PropertyGridProvider = _propertyGrid.PropertyGridProvider };
                propertyGrid.SetBinding(CustomPropertyGrid.ItemProperty, new Binding(nameof(IPropertiesDecorator.Content)) { Source = sets[i], Mode = BindingMode.OneWay });
                _grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                Grid.SetRow(header, 2 * i);
                Grid.SetRow(propertyGrid, 2 * i + 1);
                _grid.Children.Add(header);
                _grid.Children.Add(propertyGrid);
            }
        }
    }
}
