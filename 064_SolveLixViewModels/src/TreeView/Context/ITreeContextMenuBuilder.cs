/*
 * Turns a context menu request into a read-only list of command items.
 */
using System.Collections.Generic;

namespace SolveLix.ViewModels.TreeView.Context
{
    public interface ITreeContextMenuBuilder
    {
        IReadOnlyList<TreeContextCommandItem> Build(TreeContextMenuRequest request);
    }
}
