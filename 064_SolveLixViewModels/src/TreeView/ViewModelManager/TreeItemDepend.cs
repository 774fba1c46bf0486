/*
 * Records that one property's value points at the tree items with the listed keys, for the manager
 * to turn into back-references.
 */
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.ViewModelManager;

public sealed class TreeItemDepend
{
    public TreeItemDepend(PropertyDefinition property, TreeItemKey[] depends)
    {
        Property = property;
        Depends = depends;
    }

    public PropertyDefinition Property { get; private set; }

    public TreeItemKey[] Depends { get; private set; }
}
