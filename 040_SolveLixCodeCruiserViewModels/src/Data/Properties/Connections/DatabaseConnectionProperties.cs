/*
 * Shows a database connection's settings in the property panel as an expanded nested object, whose
 * editor view model is built from the model's settings once the panel's view model has been set
 * up.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Connections
{
    /// <summary>
    /// Panel of a database connection: its settings, edited through the platform's own view model.
    /// </summary>
    public sealed class DatabaseConnectionProperties : BaseProperties<DatabaseConnection, DatabaseConnectionViewModel>
    {
        [GUIComplexProperty(IsExpanded = true)]
        [Display(ResourceType = typeof(DisplayResources), Name = "ConnectionSettings", Description = "ConnectionSettingsDesc", GroupName = "Basic", Order = 2)]
        public IDatabaseConnectionSettingsViewModel Settings { get; private set; }

        /// <summary>
        /// Settings stays null until this override runs; its setter is private, so assigning it
        /// here raises no change of its own.
        /// </summary>
        protected override void AfterViewModelInitialization()
        {
            base.AfterViewModelInitialization();
            Settings = Solution.DatabaseViewModelManager.Create(Model.Settings);
        }
    }
}
