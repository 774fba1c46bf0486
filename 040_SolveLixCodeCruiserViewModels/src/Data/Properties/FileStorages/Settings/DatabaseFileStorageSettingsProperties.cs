/*
 * Edits database file storage settings. The connection is picked by tree key from the database
 * connections offered by the owning FileStorageProperties, and the table name is passed through to
 * the model. Setting either value raises a change notification for that property.
 */
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings
{
    internal sealed class DatabaseFileStorageSettingsProperties : FileStorageSettingsProperties<DatabaseFileStorageSettings>
    {
        private readonly FileStorageProperties _properties;

        public DatabaseFileStorageSettingsProperties(DatabaseFileStorageSettings model, FileStorageProperties properties) : base(model)
        {
            _properties = properties;
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "DatabaseFileStorageSettings_Connection", Description = nameof(DisplayResources.DatabaseFileStorageSettings_ConnectionDesc), Order = 1)]
        [GUITreeViewModelComboBox(ItemsSourceBinding = "DatabaseConnections")]
        public TreeItemKey Connection
        {
            // The model holds a connection object; the editor works with its tree key.
            get => Model.Connection.GetTreeKey();
            set
            {
                // The owning properties object resolves the chosen key into the connection object
                // that is stored in the model.
                Model.Connection = _properties.ResolveDatabaseConnection(value);
                OnPropertyChanged(nameof(Connection));
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "DatabaseFileStorageSettings_Table", Description = nameof(DisplayResources.DatabaseFileStorageSettings_TableDesc), Order = 2)]
        public string TableName
        {
            get => Model.TableName;
            set
            {
                Model.TableName = value;
                OnPropertyChanged(nameof(TableName));
            }
        }

        /// <summary>
        /// Not shown in the property grid; the combo box on Connection names this property as its
        /// items source, and it forwards the owner's list.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<DatabaseConnectionViewModel> DatabaseConnections => _properties.DatabaseConnections;
    }
}
