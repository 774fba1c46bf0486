/*
 * Context menu command source: reports whether it handles an item and yields commands for a
 * request.
 */
using System.Collections.Generic;

namespace SolveLix.ViewModels.TreeView.Context
{
    public interface ITreeContextCommandProvider
    {
        bool CanProvide(ITreeItemViewModel item);
        IEnumerable<TreeContextCommandItem> GetCommands(TreeContextMenuRequest request);
    }
}
