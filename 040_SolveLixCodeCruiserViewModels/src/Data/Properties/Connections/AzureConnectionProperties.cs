/*
 * Exposes an Azure connection's connection string to the property panel as a text box, writing
 * each edit straight to the model and raising the change so bound editors reread it.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Connections
{
    /// <summary>
    /// Panel of an Azure connection: its connection string.
    /// </summary>
    public sealed class AzureConnectionProperties : BaseProperties<AzureConnection, AzureConnectionViewModel>
    {
        [GUITextBox]
        [Display(ResourceType = typeof(DisplayResources), Name = "ConnectionString", Description = "ConnectionStringDesc", GroupName = "Basic", Order = 2)]
        public string ConnectionString
        {
            get { return Model.ConnectionString; }
            set
            {
                // No check is made here: a null or empty string goes to the model as given.
                Model.ConnectionString = value;
                OnPropertyChanged(nameof(ConnectionString));
            }
        }
    }
}
