/*
 * Presents an Oracle data object's schema, name and table-or-view type as editable properties,
 * reading and writing the model directly. Name checks for null or empty input before the model is
 * touched. The type combo box draws its items from the shared ObjectTypes list.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;
using SolveLix.Database.Oracle.Types;
using SolveLix.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Database.Oracle.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.DatatypeSystem.Contracts;

using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Database.Oracle {
	/// <summary>
	/// View-Model that describes Oracle database object for UI.
	/// </summary>
	public sealed class OracleDataObjectSettingsViewModel : DatabaseDataObjectSettingsViewModel<OracleDataObjectSettings> {

		public OracleDataObjectSettingsViewModel(IDatabaseDataObjectSettings model) : base(model) {
		}

		[Display(ResourceType = typeof(Resources), Name = "SchemaName", Description = "SchemaNameDesc", Order = 1)]
		public string SchemaName {
			get { return Model.Schema; }
			set {
				Model.Schema = value;

				OnPropertyChanged();
			}
		}

		[Display(ResourceType = typeof(Resources), Name = "Name", Description = "NameDesc", Order = 1)]
		public string ObjectName {
			get { return Model.Name; }
			set {
				// The check comes before the assignment, so an empty name is reported through the
				// base helper ahead of any model write.
				if (string.IsNullOrEmpty(value)) {
					ThrowsValidationException("Name is empty");
				}

				Model.Name = value;

				OnPropertyChanged();
			}
		}

		[GUIComboBoxImageValuePair(ItemsSourceBinding = "ObjectTypes")]
		[Display(ResourceType = typeof(Resources), Name = "Type", Description = "TypeDesc", Order = 1)]
		public OracleDataObjectType Type {
			get { return Model.Type; }
			set {
				Model.Type = value;
			}
		}

		/// <summary>
		/// Hidden from the property grid. It is the binding source named by the Type combo box
		/// attribute above.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ImageValuePair<OracleDataObjectType>[] ObjectTypes {
			get { return OracleImageValuePairs.Instance.ObjectTypes; }
		}
	}
}
