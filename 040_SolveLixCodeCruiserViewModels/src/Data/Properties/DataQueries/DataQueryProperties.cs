/*
 * Edits a data query in the property grid: its name, its primary entity and two hidden filter
 * strings, each forwarded to Model. A rename also changes DisplayName while it still matches the
 * old name, so a custom display name is kept. The primary entity is shown as a tree key and
 * resolved back to a data object on assignment. Entities lists the data objects of the parent
 * module.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.Data.Contracts;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries
{
    public class DataQueryProperties : EntityProperties<DataQuery, DataQueryProperty, DataQueryProperty, DataQueryViewModel>
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Name), GroupName = "Basic")]
        public override string Name
        {
            get => base.Name;
            set
            {
                // This check has to run before base.Name is set, because Model.Name then still
                // holds the old value; for example, Name "Orders" with DisplayName "Orders"
                // renamed to "Sales" gives DisplayName "Sales", while DisplayName "Order list"
                // stays unchanged.
                if (DisplayName == Model.Name)
                {
                    DisplayName = value;
                }

                base.Name = value;
            }
        }

        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(DataObjects))]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PrimaryEntity), Description = nameof(DisplayResources.PrimaryEntityDesc), GroupName = "Basic")]
        public TreeItemKey PrimaryEntity
        {
            get => Model.PrimaryEntity.GetTreeKey();
            set
            {
                var obj = ResolveDataObject(value);
                // Picking the entity that is already set returns early and raises no
                // notifications.
                if (Model.PrimaryEntity == obj)
                {
                    return;
                }

                Model.PrimaryEntity = obj;
                OnPropertyChanged();
                // HasPrimaryEntity is computed from PrimaryEntity, so it is announced together
                // with it.
                OnPropertiesChanged(nameof(HasPrimaryEntity));
            }
        }

        [Browsable(false)]
        public string? Filter
        {
            get => Model.Filter;
            set
            {
                Model.Filter = value;
                OnPropertyChanged();
            }
        }

        [Browsable(false)]
        public string? CustomFilter
        {
            get => Model.CustomFilter;
            set
            {
                Model.CustomFilter = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read builds a new list from the module's data object view models.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IDataObject> Entities =>
            ViewModel.GetParent<ModuleViewModel>()
                .GetDataObjects()
                .Select(vm => vm.Model)
                .ToList();

        [Browsable(false)]
        public bool HasPrimaryEntity => PrimaryEntity != null;

        [Browsable(false)]
        public override IPermissionItem InheritedPermission => InheritedPermissionItem.FromEntity;

        [Browsable(false)]
        public override Permission Execute { get; set; }
    }
}
