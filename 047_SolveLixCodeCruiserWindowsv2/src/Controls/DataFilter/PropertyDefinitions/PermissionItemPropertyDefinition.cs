/*
 * Describes the string filter property for a permissions link, shown under a fixed resource label
 * rather than the link's own result, with the selectable permission items.
 */
using System.Collections.Generic;
using System.Linq;

using Telerik.Windows.Controls.Data.DataFilter;

using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.ViewModels.Properties;


namespace SolveLix.CodeCruiser.Windows.v2.Controls.DataFilter.PropertyDefinitions
{
    internal sealed class PermissionItemPropertyDefinition : ItemPropertyDefinition
    {
        #region Constructor

        public PermissionItemPropertyDefinition(PermissionsExpressionLink link)
            : base(link.FilterValue, typeof (string), DisplayResources.FilterPermissions)
        {
            // Each permission is wrapped with its own name as display name, and the list is sorted
            // by that name and materialized once at construction.
            RefValues = link.Permissions
                .Select(p => new PermissionFilterItem(p, p.Name))
                .OrderBy(p => p.DisplayName)
                .ToArray();
        }

        #endregion


        #region Instance Properties

        public IReadOnlyCollection<PermissionFilterItem> RefValues { get; private set; }
        #endregion
    }
}
