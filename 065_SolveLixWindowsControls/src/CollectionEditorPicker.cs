using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SolveLix.Windows.Controls
{
    /// <summary>
    /// Shows the item count of a list and opens an editor for it: the items, with Add, Remove,
    /// Up and Down, and the properties of the selected item. New items are created from the list's
    /// item type, which needs a parameterless constructor.
    /// </summary>
    public class CollectionEditorPicker : Button
    {
        /// <summary>
        /// Any new Source refreshes the item count shown on the button.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(IList), typeof(CollectionEditorPicker), new PropertyMetadata(null, (d, _) => ((CollectionEditorPicker)d).UpdateText()));

        public IList Source
        {
            get { return (IList)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            // With no list, the click opens nothing.
            if (Source == null)
            {
                return;
            }

            var items = new ListBox { ItemsSource = Source, MinHeight = 200, Margin = new Thickness(0, 0, 4, 0) };
            var properties = new RadPropertyGrid { MinWidth = 260 };
            // The property grid edits whichever item is selected in the list.
            items.SelectionChanged += (_, _) => properties.Item = items.SelectedItem;

            // The item type comes from the IList<T> the list implements. A non-generic list leaves
            // it null.
            var itemType = Source.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>))?
                .GetGenericArguments()[0];
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 0) };
            // Add is enabled only when the item type exists and has a parameterless constructor.
            AddButton(buttons, "Add", itemType?.GetConstructor(Type.EmptyTypes) != null, () =>
            {
                // IList.Add returns the new item's index, and that item becomes the selection.
                items.SelectedIndex = Source.Add(Activator.CreateInstance(itemType));
            });
            AddButton(buttons, "Remove", true, () =>
            {
                // Without a selection, Remove does nothing.
                if (items.SelectedIndex >= 0) Source.RemoveAt(items.SelectedIndex);
            });
            AddButton(buttons, "Up", true, () => MoveSelected(items, -1));
            AddButton(buttons, "Down", true, () => MoveSelected(items, 1));

            var layout = new DockPanel { Margin = new Thickness(8) };
            // The buttons are added first so they take the bottom edge. The list docks left, and
            // the grid, added last, fills the rest.
            DockPanel.SetDock(buttons, Dock.Bottom);
            layout.Children.Add(buttons);
            layout.Children.Add(items);
            layout.Children.Add(properties);
            new Window
            {
                Title = "Collection editor",
                Content = layout,
                Owner = Window.GetWindow(this),
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            }.ShowDialog();
            // ShowDialog blocks until the window closes. The count is refreshed afterwards because
            // edits to the list do not fire the Source callback.
            UpdateText();
        }

        private void MoveSelected(ListBox items, int offset)
        {
            var index = items.SelectedIndex;
            // A move past either end is ignored: the first item with offset -1 stays where it is.
            if (index < 0 || index + offset < 0 || index + offset >= Source.Count)
            {
                return;
            }

            // Remove, then insert at index + offset. With A, B, C, moving B down gives A, C, B.
            var item = Source[index];
            Source.RemoveAt(index);
            Source.Insert(index + offset, item);
            items.SelectedIndex = index + offset;
        }

        private static void AddButton(Panel panel, string text, bool enabled, Action click)
        {
            var button = new Button { Content = text, IsEnabled = enabled, MinWidth = 60, Margin = new Thickness(0, 0, 4, 0) };
            button.Click += (_, _) => click();
            panel.Children.Add(button);
        }

        private void UpdateText()
        {
            Content = Source == null ? string.Empty : $"({Source.Count} items)";
        }
    }
}
