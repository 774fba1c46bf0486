/*
 * Exposes schema, name and object type of an MSSQL data object (table or view) to a property
 * editor, writing each edit straight into the model. The type combo box is filled from the shared
 * MSSQLImageValuePairs instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Database.MSSQL.Properties;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.MSSQL
{
	public sealed class MSSQLDataObjectSettingsViewModel : DatabaseDataObjectSettingsViewModel<MSSQLDataObjectSettings>
	{
		public MSSQLDataObjectSettingsViewModel(IDatabaseDataObjectSettings model)
			: base(model)
		{

		}

		[Display(
			ResourceType = typeof(Resources),
			Name = "SchemaName",
			Description = "SchemaNameDesc",
			Order = 1
			)]
		public string SchemaName
		{
			get { return Model.Schema; }
			set
			{
				Model.Schema = value;
				OnPropertyChanged();
			}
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
				// A null or empty name is rejected before the model is touched, so the model keeps
				// its previous name; SchemaName has no such check.
				if (String.IsNullOrEmpty(value)) { ThrowsValidationException("Name is empty"); }

				Model.Name = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The combo items come from the ObjectTypes property named here, which holds the Table and
		/// View entries.
		/// </summary>
		[GUIComboBoxImageValuePair(
			ItemsSourceBinding = "ObjectTypes"
		)]
		[Display(
			ResourceType = typeof(Resources),
			Name = "Type",
			Description = "TypeDesc",
			Order = 1
			)]
		public MSSQLDataObjectType Type
		{
			get { return Model.Type; }
			set { Model.Type = value; }
		}

		/// <summary>
		/// Hidden from the property grid; it is only the source of the Type combo box.
		/// </summary>
		[Browsable(false)]
		public ImageValuePair<MSSQLDataObjectType>[] ObjectTypes
		{
			get { return MSSQLImageValuePairs.Instance.ObjectTypes; }
		}
	}
}
