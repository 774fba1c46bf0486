/*
 * Edits a relation's name and its delete and update actions as property-grid entries. Each setter
 * writes straight into Model and then raises change notifications, so Model is the only store. The
 * Display attributes pull labels and descriptions from the localized Resources by name and set the
 * order. The action combo boxes get their choices from the shared PostgreSQLImageValuePairs
 * instance.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.PostgreSQL.Objects;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    public sealed class PostgreSQLDataObjectRelationSettingsViewModel : DatabaseDataObjectRelationSettingsViewModel<PostgreSQLDataObjectRelationSettings>
    {
        public PostgreSQLDataObjectRelationSettingsViewModel(IDatabaseDataObjectRelationSettings model) : base(model) {}

        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Name), Description = nameof(Resources.NameDesc), Order = 1)]
        public string ObjectName
        {
            get => base.Model.Name;
            set
            {
                base.Model.Name = value;
                OnPropertyChanged(nameof(ObjectName));
                // IsSystemNamed has no setter and reads Model directly, so it is raised again
                // after a rename to make a bound check box re-read the model's flag.
                OnPropertyChanged(nameof(IsSystemNamed));
            }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.IsSystemNamed), Description = nameof(Resources.IsSystemNamedDesc), Order = 2)]
        public bool IsSystemNamed => Model.IsSystemNamed;

        /// <summary>
        /// The combo box finds its items by binding to the property named RelationActionTypes on
        /// this view model, so renaming that property breaks the editor.
        /// </summary>
        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(RelationActionTypes))]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.DeleteAction), Description = nameof(Resources.DeleteActionDesc))]
        public PostgreSQLRelationActionType DeleteAction
        {
            get => Model.DeleteAction;
            set
            {
                Model.DeleteAction = value;
                OnPropertyChanged(nameof(DeleteAction));
            }
        }

        /// <summary>
        /// Uses the same action list as DeleteAction, so both combos offer identical choices.
        /// </summary>
        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(RelationActionTypes))]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.UpdateAction), Description = nameof(Resources.UpdateActionDesc))]
        public PostgreSQLRelationActionType UpdateAction
        {
            get => Model.UpdateAction;
            set
            {
                Model.UpdateAction = value;
                OnPropertyChanged(nameof(UpdateAction));
            }
        }

        /// <summary>
        /// Hidden from the property grid but still reachable by binding, so the combo boxes can use
        /// it without it showing as an editable row.
        /// </summary>
        [Browsable(false)]
        public ImageValuePair<PostgreSQLRelationActionType>[] RelationActionTypes => PostgreSQLImageValuePairs.Instance.RelationActionTypes;
    }
}
