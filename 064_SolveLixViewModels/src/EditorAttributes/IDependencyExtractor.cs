/*
 * Extracts, from one tracked property value, the keys of tree items it depends on.
 */
using System.Collections.Generic;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.ViewModelManager;

namespace SolveLix.ViewModels.EditorAttributes
{
    public interface IDependencyExtractor
    {
        IEnumerable<TreeItemKey> ExtractDepends(TrackerPropertyValue value);        
    }
}
