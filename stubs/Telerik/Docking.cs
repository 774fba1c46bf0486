// Stand-in for Telerik UI for WPF (not served on NuGet): menu and docking on WPF's Menu, DockPanel
// and TabControl, plus the XAML namespace map and the visual-tree search helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Input")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Telerik.Windows.Controls
{
    public class RadMenu : Menu
    {
    }

    public class RadMenuItem : MenuItem
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadMenuItem();
    }

    /// <summary>The side of its RadDocking a split container is docked to.</summary>
    public enum DockState
    {
        DockedLeft,
        DockedRight,
        DockedBottom
    }

    /// <summary>
    /// Docks each split container to the side its InitialPosition names and gives the space left
    /// to the DocumentHost.
    /// </summary>
    public class RadDocking : DockPanel
    {
        private UIElement _documentHost;

        public UIElement DocumentHost
        {
            get => _documentHost;
            set
            {
                if (_documentHost != null) Children.Remove(_documentHost);
                _documentHost = value;
                if (value != null) Children.Add(value);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            foreach (var container in Children.OfType<RadSplitContainer>().Where(c => c != _documentHost))
            {
                var bottom = container.InitialPosition == DockState.DockedBottom;
                SetDock(container, bottom ? Dock.Bottom : container.InitialPosition == DockState.DockedLeft ? Dock.Left : Dock.Right);
                if (bottom && double.IsNaN(container.Height)) container.Height = 200;
                if (!bottom && double.IsNaN(container.Width)) container.Width = 280;
            }

            // The last child fills the rest.
            if (_documentHost == null) return;
            Children.Remove(_documentHost);
            Children.Add(_documentHost);
        }
    }

    public class RadSplitContainer : ContentControl
    {
        public DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : TabControl
    {
    }

    /// <summary>A tab of a RadPaneGroup that can be hidden.</summary>
    public class RadPane : TabItem
    {
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register(
            nameof(IsHidden), typeof(bool), typeof(RadPane), new PropertyMetadata(false, OnIsHiddenChanged));

        public bool IsHidden
        {
            get => (bool)GetValue(IsHiddenProperty);
            set => SetValue(IsHiddenProperty, value);
        }

        private static void OnIsHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pane = (RadPane)d;
            pane.Visibility = pane.IsHidden ? Visibility.Collapsed : Visibility.Visible;
            // A hidden pane hands the selection to the first pane of its group still shown.
            if (pane.IsHidden && pane.IsSelected && pane.Parent is RadPaneGroup group)
            {
                group.SelectedItem = group.Items.OfType<RadPane>().FirstOrDefault(p => !p.IsHidden);
            }
        }
    }

    public static class TreeSearchExtensions
    {
        /// <summary>Every visual descendant of type T, depth first.</summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match) yield return match;
                foreach (var descendant in child.ChildrenOfType<T>()) yield return descendant;
            }
        }

        /// <summary>The nearest visual ancestor of type T, or null.</summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject =>
            element.GetParents().OfType<T>().FirstOrDefault();

        /// <summary>The visual ancestors of the element, nearest first.</summary>
        public static IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
                yield return parent;
        }
    }
}
