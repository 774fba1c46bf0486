/*
 * A tree item's dependency list and reference list, each paired with its own Has flag.
 */
using System.Collections.Generic;

namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    public interface IDependenciesItem
    {
        bool HasDepends { get; }

        IReadOnlyCollection<TreeItemDepend> Depends { get; }

        bool HasReferences { get; }

        IReadOnlyCollection<TreeItemReference> References { get; }
    }
}
