/*
 * Property-grid model for a delete action, whose only setting is the target data object chosen
 * from DataObjects; the combo is enabled through the IsUserDefined binding.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    public sealed class DeleteEntityActionProperties : ActionBaseProperties<DeleteEntityAction, DeleteEntityActionViewModel>
    {
        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(DataObjects), IsEnabledBinding = "IsUserDefined")]
        [Display(Name = "ActionEntity", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 1)]
        public TreeItemKey Entity
        {
            get { return Model.Entity?.GetTreeKey(); }
            set
            {
                // Only the Entity notification is raised, since no other property here depends on
                // the entity.
                Model.Entity = ResolveDataObject(value);
                OnPropertyChanged(nameof(Entity));
            }
        }
    }
}
