/*
 * Code editor attribute for properties that hold a tree item key, always shown inside a panel. It
 * carries bindable names for a goto command and an items source, plus a clear-button flag, and its
 * dependency extraction yields the stored key itself.
 */
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView.ViewModelManager;

using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes
{
    /// <summary>
    /// Implements an editor attribute that allows edit comparison pair properties with deepness detection.
    /// </summary>
    public sealed class GUITreeViewModelComboBoxAttribute : GUICodeEditorAttribute, IDependencyExtractor
    {
        public GUITreeViewModelComboBoxAttribute()
        {
            // The goto command binding defaults to the resolver's GotoCommand name but can be
            // overridden where the attribute is applied.
            GotoCommandBinding = nameof(ITreeItemViewModelResolver.GotoCommand);
        }

        public override bool AlwaysCoverByPanel => true;

        public bool ClearSelectionButtonVisible { get; set; }

        public string GotoCommandBinding { get; set; }

        public string ItemsSourceBinding { get; set; }

        public IEnumerable<TreeItemKey> ExtractDepends(TrackerPropertyValue value)
        {
            if (value.Value == null)
            {
                yield break;
            }

            // The cast is direct: a non-null value that is not a TreeItemKey throws
            // InvalidCastException once the sequence is enumerated.
            yield return (TreeItemKey)value.Value;
        }
    }
}
