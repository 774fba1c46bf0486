using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.Windows.v2.Views
{
    /// <summary>
    /// The properties pane: a grid holding the property grid that edits the selected property set
    /// (the first of a selection). Its DataContext, the properties explorer, gives the editors the
    /// resource manager.
    /// </summary>
    public sealed class PropertySetGridView : UserControl
    {
        public static readonly DependencyProperty PropertySetProperty = DependencyProperty.Register(
            "PropertySet", typeof(IEnumerable<IPropertiesDecorator>), typeof(PropertySetGridView),
            new PropertyMetadata(null, (d, e) => ((PropertySetGridView)d)._propertyGrid.Item = (e.NewValue as IEnumerable<IPropertiesDecorator>)?.FirstOrDefault()));

        private readonly CustomPropertyGrid _propertyGrid = new CustomPropertyGrid();

        public PropertySetGridView()
        {
            var grid = new Grid();
            grid.Children.Add(_propertyGrid);
            Content = grid;
        }
    }
}
