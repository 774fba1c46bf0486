/*
 * Edits Azure Blob file storage settings. The connection is shown as a tree key chosen from a
 * combo box, and the container name is a plain string passed through to the model. The owning
 * FileStorageProperties supplies both the list of Azure connections and the resolver that turns a
 * chosen key back into a connection object.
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
    internal sealed class AzureBlobFileStorageSettingsProperties : FileStorageSettingsProperties<AzureBlobFileStorageSettings>
    {
        private readonly FileStorageProperties _properties;

        public AzureBlobFileStorageSettingsProperties(AzureBlobFileStorageSettings model, FileStorageProperties properties) : base(model)
        {
            _properties = properties;
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "AzureBlobFileStorageSettings_Connection", Description = nameof(DisplayResources.AzureBlobFileStorageSettings_ConnectionDesc), Order = 1)]
        [GUITreeViewModelComboBox(ItemsSourceBinding = "AzureConnections")]
        public TreeItemKey Connection
        {
            // The model stores the connection object, so the editor is given its tree key instead.
            get => Model.Connection.GetTreeKey();
            set
            {
                // The owning properties object turns the selected key back into a connection
                // before it is stored.
                Model.Connection = _properties.ResolveAzureConnection(value);
                OnPropertyChanged(nameof(Connection));
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "AzureBlobFileStorageSettings_ContainerName", Description = nameof(DisplayResources.AzureBlobFileStorageSettings_ContainerNameDesc), Order = 2)]
        public string ContainerName
        {
            get => Model.ContainerName;
            set
            {
                Model.ContainerName = value;
                OnPropertyChanged(nameof(ContainerName));
            }
        }

        /// <summary>
        /// Hidden from the property grid; it exists as the items source named by the combo box
        /// attribute on Connection and forwards the owner's list.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<AzureConnectionViewModel> AzureConnections => _properties.AzureConnections;
    }
}
