using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.ViewModels.Common.Security;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Common
{
    /// <summary>
    /// Shared panel of the entities (data objects, external source objects, data queries):
    /// permissions plus the display name and description.
    /// </summary>
    public abstract class EntityProperties<T, TField, TKeyField, TViewModel> : SecuredProperties<T, TViewModel>
        where T : Entity<TField, TKeyField>
        where TField : EntityField
        where TKeyField : TField
        where TViewModel : ITreeItemViewModel
    {
        /// <summary>
        /// Permissions come from SecuredProperties. The key field type must derive from the field
        /// type, so key fields are a subset of the entity's fields.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic")]
        public string DisplayName
        {
            get { return Model.DisplayName; }
            // The model is written first, so the raised change reads the new value.
            set { Model.DisplayName = value; OnPropertyChanged(nameof(DisplayName)); }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic")]
        public string Description
        {
            get { return Model.Description; }
            set { Model.Description = value; OnPropertyChanged(nameof(Description)); }
        }
    }
}
