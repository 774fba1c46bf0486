/*
 * Defines context menu entries and the request a menu is built for. Entries are made only through
 * three factory methods, which fix each shape: an action holds a command and no children, a
 * submenu holds a copied child list and no command, and a separator holds neither. Everything but
 * IsEnabled is fixed at creation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.ViewModels.TreeView.Context
{
    /// <summary>
    /// One entry of the tree context menu: a command, a submenu or a separator.
    /// </summary>
    public sealed class TreeContextCommandItem
    {
        /// <summary>
        /// One shared empty list serves every action and separator, so Children is never null for
        /// entries built here.
        /// </summary>
        private static readonly IReadOnlyList<TreeContextCommandItem> NoChildren = new TreeContextCommandItem[0];

        private TreeContextCommandItem(string header, ICommand command, object commandParameter, string icon,
            IReadOnlyList<TreeContextCommandItem> children, bool isSeparator)
        {
            Header = header;
            Command = command;
            CommandParameter = commandParameter;
            Icon = icon;
            Children = children;
            IsSeparator = isSeparator;
        }

        public string Header { get; }

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public string Icon { get; }

        public IReadOnlyList<TreeContextCommandItem> Children { get; }

        public bool IsSeparator { get; }

        public bool IsEnabled { get; set; } = true;

        public static TreeContextCommandItem Action(string header, ICommand command, object commandParameter = null, string icon = null)
        {
            return new TreeContextCommandItem(header, command, commandParameter, icon, NoChildren, false);
        }

        public static TreeContextCommandItem SubMenu(string header, IEnumerable<TreeContextCommandItem> children, string icon = null)
        {
            // ToList copies the children, so later changes to the passed sequence don't reach the
            // menu; a null sequence throws.
            return new TreeContextCommandItem(header, null, null, icon, children.ToList(), false);
        }

        public static TreeContextCommandItem Separator()
        {
            return new TreeContextCommandItem(null, null, null, null, NoChildren, true);
        }
    }

    /// <summary>
    /// What the context menu is built for: the selected item of a document map.
    /// </summary>
    public sealed class TreeContextMenuRequest
    {
        /// <summary>
        /// The init accessors let these be set only in an object initializer.
        /// </summary>
        public ITreeItemViewModel SelectedItem { get; init; }

        public IDocumentMapViewModel DocumentMap { get; init; }
    }
}
