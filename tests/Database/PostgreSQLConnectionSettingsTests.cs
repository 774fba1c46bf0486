/*
 * Builds the PostgreSQL connection-settings view model through the program's own registrations and
 * switchers, runs its Check command and reads the outcome from a recording window service. Create
 * takes fresh connection settings from the platform switcher and asks the view-model switcher for
 * the matching editor. It then casts that editor and fills server, user, password and database.
 * Each test executes CheckCommand once and checks which of the recorder's two slots, Message or
 * Error, was written. The factory's commands run their action directly, so the check has finished
 * before the assertions read the recorder.
 */
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;
using SolveLix.Dapper;
using SolveLix.Database;
using SolveLix.Database.Contracts;
using SolveLix.Database.PostgreSQL;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace CodeCruiser.Tests.Database;

/// <summary>
/// The import wizard's connection page for PostgreSQL: the editor comes from the view model
/// switcher as the page gets it, is filled for the server on 127.0.0.1:5432 and tests the
/// connection through its Check command.
/// </summary>
public sealed class PostgreSQLConnectionSettingsTests
{
    /// <summary>
    /// xUnit creates a new instance for each Fact, so Message and Error start null in every test
    /// and hold only that test's outcome.
    /// </summary>
    private readonly WindowsHost _window = new();

    private PostgreSQLConnectionSettingsViewModel Create(string database)
    {
        var services = new ServiceCollection();
        services.AddDapperDependencies();
        services.AddDatabaseContractsDependencies();
        services.AddDatabaseDependencies();
        services.AddDatabasePostgreSQLDependencies();
        services.AddCodeCruiserViewModelsContractsDependencies();
        services.AddCodeCruiserViewModelsDatabasePostgreSQLDependencies();
        // The same instance the tests inspect; the check's outcome reaches the test only through
        // this service, not as a return value.
        services.AddSingleton<IWindowsService>(_window);
        services.AddSingleton<ICommandFactory, Commands>();
        var provider = services.BuildServiceProvider();

        var settings = provider.GetRequiredService<IDatabasePlatformSwitcher>().Get(PostgreSQLPlatformManager.Platform).CreateConnectionSettings();
        // The cast holds only while the switcher maps the PostgreSQL platform to this view model
        // type; any other mapping throws InvalidCastException here.
        var viewModel = (PostgreSQLConnectionSettingsViewModel)provider.GetRequiredService<IDatabaseViewModelSwitcher>().Get(settings.Platform).Create(settings);
        viewModel.Server = "127.0.0.1:5432";
        viewModel.UserName = "postgres";
        viewModel.Password = "postgres";
        viewModel.Database = database;
        return viewModel;
    }

    [Fact]
    public void Check_RightCredentials_ReportsSuccess()
    {
        Create("postgres").CheckCommand.Execute(null);

        // Message stores the (message, caption) pair, so both the text and the caption are
        // compared.
        Assert.Equal(("Connected successfully", "Check connection"), _window.Message);
        Assert.Null(_window.Error);
    }

    [Fact]
    public void Check_WrongDatabase_ReportsTheServerError()
    {
        Create("cc_missing_db").CheckCommand.Execute(null);

        Assert.Null(_window.Message);
        // The view model puts a fixed prefix before the server's own error text, which names the
        // missing database in quotes.
        Assert.StartsWith("Connecting failed. ", _window.Error);
        Assert.Contains("\"cc_missing_db\" does not exist", _window.Error);
    }

    /// <summary>
    /// The desktop's message boxes, recorded.
    /// </summary>
    private sealed class WindowsHost : IWindowsService
    {
        public (string, string)? Message { get; private set; }
        public string Error { get; private set; }

        public DialogResult ShowDialog(object viewModel) => throw new NotSupportedException();
        public bool ShowConfirm(string message, string caption) => throw new NotSupportedException();
        public void ShowMessage(string message, string caption) => Message = (message, caption);
        public void ShowWarning(string message, string caption) => throw new NotSupportedException();
        public void ShowError(string message, string caption = null) => Error = message;
    }

    /// <summary>
    /// Plain commands in place of the desktop's command factory.
    /// </summary>
    private sealed class Commands : ICommandFactory
    {
        public ICustomCommand CreateCommand(string name, Action execute, Func<bool> canExecute = null, string image = null, object displayName = null) => new Command(name, execute);
        public ICustomCommand CreateCommand<T>(string name, Action<T> execute, Func<T, bool> canExecute = null) => throw new NotSupportedException();
    }

    /// <summary>
    /// Execute ignores its parameter and CanExecute always returns true, so the action runs
    /// whatever state the view model is in.
    /// </summary>
    private sealed class Command(string name, Action execute) : ICustomCommand
    {
        public string Name => name;
        public string DisplayName => name;
        public string Image => null;
        public CommandType Type => CommandType.Custom;
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => execute();
        public void RaiseCanExecuteChanged() { }
    }
}
