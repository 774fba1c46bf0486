/*
 * Stored on a depended-on item, this names which property of which other item, by key, points at
 * it.
 */
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.ViewModelManager;

public sealed class TreeItemReference
{
    public TreeItemReference(PropertyDefinition property, TreeItemKey reference)
    {
        Property = property;
        Reference = reference;
    }

    public PropertyDefinition Property { get; private set; }

    public TreeItemKey Reference { get; private set; }
}
