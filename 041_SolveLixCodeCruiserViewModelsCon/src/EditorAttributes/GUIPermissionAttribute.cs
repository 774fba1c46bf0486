/*
 * Combo box editor attribute for global permission values. It binds the enabled state to
 * IsSecured, uses Model as the selected value and Name as the display text, and reports the chosen
 * permission's tree key as a dependency.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView.ViewModelManager;

using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes
{
    /// <summary>
    /// Implements an editor attribute for global permission dropdowns.
    /// </summary>
    public sealed class GUIPermissionAttribute : GUIComboBoxAttribute, IDependencyExtractor
    {
        public GUIPermissionAttribute()
        {
            IsEnabledBinding = "IsSecured";
            SelectedValuePath = "Model";
            DisplayMemberPath = "Name";
        }

        public IEnumerable<TreeItemKey> ExtractDepends(TrackerPropertyValue value)
        {
            // Any value that is not a GlobalPermission, including null, yields no dependencies.
            if (value.Value is GlobalPermission globalPermission)
            {
                yield return globalPermission.TreeKey;
            }
        }
    }
}
