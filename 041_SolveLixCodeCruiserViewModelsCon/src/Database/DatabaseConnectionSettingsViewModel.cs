/*
 * Abstract base view model for database connection settings that adds a "CheckConnection" command
 * for testing a connection. The constructor keeps the platform manager and windows service, then
 * builds the command. When the command runs, DoCheck asks the platform manager for a query object
 * over the current Model and calls CheckConnection. It then reports success, or the failure
 * message that call returned, through the windows service. Subclasses can override CanExecuteCheck
 * to disable the command; the base version always allows it.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Common.Resources;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

using System.Windows.Input;

using VelveLia.Extensions.DependencyInjection;

using FC = SolveLix.CodeCruiser.ViewModels.Contracts.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database
{
    /// <summary>
    /// Holds the database setting viewmodel, that allow notification, string representation and validation.
    /// </summary>
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped, SkipGenerateInterface = true)]
    [ResolveFactoryContract(typeof(IConnectionSettingsViewModelFactory<>))]
    public abstract class DatabaseConnectionSettingsViewModel<T> : DatabaseItemViewModel<IDatabaseConnectionSettings, T>, IDatabaseConnectionSettingsViewModel
        where T : IDatabaseConnectionSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseConnectionSettingsViewModel{T}"/> class.
        /// </summary>
        protected DatabaseConnectionSettingsViewModel(IDatabaseConnectionSettings model, [ResolveFactoryParameter] IDatabasePlatformManager databasePlatformManager, ICommandFactory commandFactory, IWindowsService windowsService)
                     : base(model)
        {
            DatabasePlatformManager = databasePlatformManager;
            WindowsService = windowsService;

            // CanExecuteCheck is passed as a method group, so the command uses any subclass
            // override of it.
            CheckCommand = commandFactory.CreateCommand("CheckConnection", DoCheck, CanExecuteCheck, null, null);
        }

        private IDatabasePlatformManager DatabasePlatformManager { get; }
        private IWindowsService WindowsService { get; }

        /// <summary>
        /// The check connection command.
        /// </summary>
        public ICommand CheckCommand { get; private set; }

        private void DoCheck()
        {
            string message;
            // The query object is requested anew from Model on every run of the command, rather
            // than once at construction.
            if (DatabasePlatformManager.CreateDbQuery(Model).CheckConnection(out message))
            {
                WindowsService.ShowMessage("Connected successfully", "Check connection");
                return;
            }

            // The message set by CheckConnection is appended after the fixed prefix; if it is
            // null, the concatenation gives just the prefix.
            WindowsService.ShowError("Connecting failed. " + message, "Check connection");
        }

        /// <summary>
        /// Test if command can be executed.
        /// </summary>
        /// <returns>True if can be executed.</returns>
        protected virtual bool CanExecuteCheck() => true;
    }
}
