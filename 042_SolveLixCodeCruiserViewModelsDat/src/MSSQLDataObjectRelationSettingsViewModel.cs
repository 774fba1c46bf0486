/*
 * Exposes the settings of an MSSQL relation for a property editor. The name and the delete and
 * update actions are read from and written to the model. Display attributes take labels from the
 * resource file, and the two action pickers are filled from the shared MSSQLImageValuePairs list.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLDataObjectRelationSettingsViewModel : DatabaseDataObjectRelationSettingsViewModel<MSSQLDataObjectRelationSettings>
	{
		public MSSQLDataObjectRelationSettingsViewModel(IDatabaseDataObjectRelationSettings model)
			: base(model)
		{

		}

		[Display(
			ResourceType = typeof(Resources),
			Name = "Name",
			Description = "NameDesc",
			Order = 1
			)]
		public string ObjectName
		{
			get { return Model.Name; }
			set
			{
				Model.Name = value;
				OnPropertyChanged();
				// IsSystemNamed has no setter and comes from the model, so after a rename its
				// notification is raised here to make the check box read it again.
				OnPropertyChanged("IsSystemNamed");
			}
		}

		[GUICheckBox]
		[Display(
			ResourceType = typeof(Resources),
			Name = "IsSystemNamed",
			Description = "IsSystemNamedDesc",
			Order = 2
			)]
		public bool IsSystemNamed
		{
			get { return Model.IsSystemNamed; }
		}

		/// <summary>
		/// ItemsSourceBinding names the property that supplies the combo items, so it must match
		/// RelationActionTypes below; UpdateAction uses the same list.
		/// </summary>
		[GUIComboBoxImageValuePair(
			ItemsSourceBinding = "RelationActionTypes"
		)]
		[Display(
			ResourceType = typeof(Resources),
			Name = "DeleteAction",
			Description = "DeleteActionDesc"
			)]
		public MSSQLRelationActionType DeleteAction
		{
			get { return Model.DeleteAction; }
			set
			{
				Model.DeleteAction = value;
				OnPropertyChanged();
			}
		}

		[GUIComboBoxImageValuePair(
			ItemsSourceBinding = "RelationActionTypes"
		)]
		[Display(
			ResourceType = typeof(Resources),
			Name = "UpdateAction",
			Description = "UpdateActionDesc"
			)]
		public MSSQLRelationActionType UpdateAction
		{
			get { return Model.UpdateAction; }
			set
			{
				Model.UpdateAction = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Hidden from the property grid because it only feeds the two combo boxes; every instance
		/// returns the same cached array.
		/// </summary>
		[Browsable(false)]
		public ImageValuePair<MSSQLRelationActionType>[] RelationActionTypes
		{
			get { return MSSQLImageValuePairs.Instance.RelationActionTypes; }
		}
	}
}
