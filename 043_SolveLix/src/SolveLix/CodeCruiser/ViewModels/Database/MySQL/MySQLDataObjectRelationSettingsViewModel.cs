/*
 * Exposes a MySQL relation's settings to a property editor: its name, a read-only system-named
 * flag, and the delete and update actions. Every property reads and writes the underlying model
 * directly and raises its own change. The two action combo boxes draw their items from the shared
 * MySQLImageValuePairs list named by ItemsSourceBinding.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MySQL.Objects;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using System.ComponentModel.DataAnnotations;
using Resources = SolveLix.CodeCruiser.ViewModels.Database.MySQL.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL
{
    public sealed class MySQLDataObjectRelationSettingsViewModel : DatabaseDataObjectRelationSettingsViewModel<MySQLDataObjectRelationSettings>
    {
        public MySQLDataObjectRelationSettingsViewModel(IDatabaseDataObjectRelationSettings model)
            : base(model)
        {
        }

        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.Name),
            Description =  nameof(Resources.NameDesc),
            Order = 1)]
        public string ObjectName
        {
            get { return base.Model.Name; }
            set
            {
                base.Model.Name = value;
                base.OnPropertyChanged(nameof(ObjectName));
                // IsSystemNamed has no setter and reads from the model, so the rename raises it
                // too, making bound views read it again.
                base.OnPropertyChanged(nameof(IsSystemNamed));
            }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(Resources),
            Name =  nameof(Resources.IsSystemNamed),
            Description = nameof(Resources.IsSystemNamedDesc),
            Order = 2)]
        public bool IsSystemNamed
        {
            get { return base.Model.IsSystemNamed; }
        }

        /// <summary>
        /// ItemsSourceBinding names RelationActionTypes, so the combo offers the four actions in
        /// the order MySQLImageValuePairs yields them.
        /// </summary>
        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(RelationActionTypes))]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.DeleteAction),
            Description = nameof(Resources.DeleteActionDesc))]
        public MySQLRelationActionType DeleteAction
        {
            get { return base.Model.DeleteAction; }
            set
            {
                base.Model.DeleteAction = value;
                base.OnPropertyChanged(nameof(DeleteAction));
            }
        }

        /// <summary>
        /// Shares its item list with DeleteAction; the chosen enum value is stored on the model as
        /// it is.
        /// </summary>
        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(RelationActionTypes))]
        [Display(ResourceType = typeof(Resources),
            Name = nameof(Resources.UpdateAction),
            Description = nameof(Resources.UpdateActionDesc))]
        public MySQLRelationActionType UpdateAction
        {
            get { return base.Model.UpdateAction; }
            set
            {
                base.Model.UpdateAction = value;
                base.OnPropertyChanged(nameof(UpdateAction));
            }
        }

        /// <summary>
        /// Browsable(false) hides this list from the property grid; it serves only as the combos'
        /// items source and returns the same cached array on every read.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ImageValuePair<MySQLRelationActionType>[] RelationActionTypes
        {
            get { return MySQLImageValuePairs.Instance.RelationActionTypes; }
        }
    }
}
