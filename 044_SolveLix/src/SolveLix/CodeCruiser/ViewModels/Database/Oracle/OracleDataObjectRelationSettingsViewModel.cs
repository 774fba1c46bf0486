/*
 * Exposes a relation's name, system-naming flag, and delete and update actions to a property
 * editor. Display resources and editor attributes choose the labels, order and control kind.
 * Getters and setters pass straight through to the model. Both action combo boxes bind their items
 * to the shared RelationActionTypes list.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;
using SolveLix.ViewModels;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;

using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	/// <summary>
	/// View-model that describes relation between database objects to represent in UI.
	/// </summary>
	public sealed class OracleDataObjectRelationSettingsViewModel : DatabaseDataObjectRelationSettingsViewModel<OracleDataObjectRelationSettings> {
		public OracleDataObjectRelationSettingsViewModel(IDatabaseDataObjectRelationSettings model) : base(model) {
		}

		[Display(ResourceType = typeof(Resources), Name = "Name", Description = "NameDesc", Order = 1)]
		public string ObjectName {
			get { return Model.Name; }
			set {
				Model.Name = value;
				OnPropertyChanged();
				// IsSystemNamed is read from the model and has no setter of its own, so its change
				// notification is raised here after a rename.
				OnPropertyChanged("IsSystemNamed");
			}
		}

		[GUICheckBox]
		[Display(ResourceType = typeof(Resources), Name = "IsSystemNamed", Description = "IsSystemNamedDesc", Order = 2)]
		public bool IsSystemNamed {
			get { return Model.IsSystemNamed; }
		}

		[GUIComboBoxImageValuePair(ItemsSourceBinding = "RelationActionTypes")]
		[Display(ResourceType = typeof(Resources), Name = "DeleteAction", Description = "DeleteActionDesc")]
		public OracleRelationActionType DeleteAction {
			get { return Model.DeleteAction; }
			set {
				Model.DeleteAction = value;

				OnPropertyChanged();
			}
		}

		[GUIComboBoxImageValuePair(ItemsSourceBinding = "RelationActionTypes")]
		[Display(ResourceType = typeof(Resources), Name = "UpdateAction", Description = "UpdateActionDesc")]
		public OracleRelationActionType UpdateAction {
			get { return Model.UpdateAction; }
			set {
				Model.UpdateAction = value;

				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Hidden from the property grid. It serves as the ItemsSource binding target named by the
		/// delete and update action attributes above.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ImageValuePair<OracleRelationActionType>[] RelationActionTypes {
			get { return OracleImageValuePairs.Instance.RelationActionTypes; }
		}
	}
}
