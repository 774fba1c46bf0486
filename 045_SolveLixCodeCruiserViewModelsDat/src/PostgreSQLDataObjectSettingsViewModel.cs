/*
 * Edits a table or view definition, meaning its schema, name and object type, by writing each
 * value straight into Model. The Display attributes give the localized labels, and each ends up
 * with Order 1. The type combo box lists the cached pairs from PostgreSQLImageValuePairs.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    public sealed class PostgreSQLDataObjectSettingsViewModel : DatabaseDataObjectSettingsViewModel<PostgreSQLDataObjectSettings>
    {
        public PostgreSQLDataObjectSettingsViewModel(IDatabaseDataObjectSettings model) : base(model) {}

        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.SchemaName), Description = nameof(Resources.SchemaNameDesc), Order = 1)]
        public string SchemaName
        {
            get => base.Model.Schema;
            set
            {
                base.Model.Schema = value;
                OnPropertyChanged(nameof(SchemaName));
            }
        }

        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Name), Description = nameof(Resources.NameDesc), Order = 1)]
        public string ObjectName
        {
            get => base.Model.Name;
            set
            {
                // A null or empty name is passed to ThrowsValidationException before Model is
                // touched.
                if (string.IsNullOrEmpty(value))
                    ThrowsValidationException("Name is empty");

                base.Model.Name = value;
                OnPropertyChanged(nameof(ObjectName));
            }
        }

        [GUIComboBoxImageValuePair(ItemsSourceBinding = nameof(ObjectTypes))]
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.Type), Description = nameof(Resources.TypeDesc), Order = 1)]
        public PostgreSQLDataObjectType Type
        {
            get => base.Model.Type;
            // This setter writes Model.Type and raises no change notification, unlike the other
            // setters here.
            set => base.Model.Type = value;
        }

        /// <summary>
        /// Kept out of the grid and used only as the items source for the Type combo box.
        /// </summary>
        [Browsable(false)]
        public ImageValuePair<PostgreSQLDataObjectType>[] ObjectTypes => PostgreSQLImageValuePairs.Instance.ObjectTypes;
    }
}
