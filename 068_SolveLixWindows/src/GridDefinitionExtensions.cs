using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.Windows.Converters;

namespace SolveLix.Windows;

/// <summary>
/// Helpers for views that lay out a grid from row and column dimensions.
/// </summary>
public static class GridDefinitionExtensions
{
    /// <summary>
    /// Moves the collection-changed handler of the viewer from the old value of a changed
    /// collection property to the new one; values that do not notify are skipped.
    /// </summary>
    public static void ConnectToCollection<TViewer, T>(this DependencyObject d, DependencyPropertyChangedEventArgs e,
        Func<TViewer, NotifyCollectionChangedEventHandler> getHandler)
    {
        var handler = getHandler((TViewer)(object)d);

        if (e.OldValue is IEnumerable<T> and INotifyCollectionChanged oldCollection)
        {
            oldCollection.CollectionChanged -= handler;
        }

        if (e.NewValue is IEnumerable<T> and INotifyCollectionChanged newCollection)
        {
            newCollection.CollectionChanged += handler;
        }
    }

    /// <summary>
    /// Syncs row or column definitions with the dimensions by position: extras are removed from
    /// the end, missing ones appended, and a slot whose dimension changed gets its size bound to
    /// it. Null dimensions clear the definitions.
    /// </summary>
    public static void RefreshDefinitions<T>(this IEnumerable<DimensionProperties> definitions, IList<T> collection,
        DependencyProperty dependencyProperty) where T : DefinitionBase, new()
    {
        var dimensions = definitions?.ToArray();
        if (dimensions == null)
        {
            collection.Clear();
            return;
        }

        while (collection.Count > dimensions.Length)
        {
            collection.RemoveAt(dimensions.Length);
        }

        while (collection.Count < dimensions.Length)
        {
            collection.Add(new T());
        }

        for (var i = 0; i < dimensions.Length; i++)
        {
            var definition = collection[i];
            if (definition.DataContext != dimensions[i])
            {
                definition.DataContext = dimensions[i];
                definition.SetBinding(dependencyProperty, new Binding(nameof(DimensionProperties.Dimension)) { Converter = DimensionToGridLengthConverter.Instance });
            }
        }
    }
}
