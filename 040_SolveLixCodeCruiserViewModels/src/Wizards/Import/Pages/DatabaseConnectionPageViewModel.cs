/*
 * Wizard page that shows the platform-specific connection editor for the context's database
 * connection settings. A DatabaseConnectionSettings change, or null change arguments, makes the
 * page ask the switcher for the current platform's handler and create a new editor, moving its
 * PropertyChanged subscription from the old editor to the new one. Edits made in the editor are
 * pushed back to the context as a DatabaseConnectionSettings change. A flag stops that self-raised
 * change from rebuilding the editor the user is typing in.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

/// <summary>
/// Database connection
/// </summary>
[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class DatabaseConnectionPageViewModel : ImportWizardPageViewModel
{
    #region Privat properties

    private IDatabaseViewModelSwitcher DatabaseViewModelSwitcher { get; set; }


    #endregion

    #region Properties

    private IDatabaseConnectionSettingsViewModel _connectionViewModel;

    /// <summary>
    /// True only while this page raises a change itself. ApplyContextChanges then skips the rebuild
    /// but still calls the base.
    /// </summary>
    private bool _skipContextChanges;

    /// <summary>
    /// Viewmodel for the connection settings
    /// </summary>
    public IDatabaseConnectionSettingsViewModel ConnectionViewModel
    {
        get => _connectionViewModel;
        private set
        {
            _connectionViewModel = value;
            OnPropertyChanged(nameof(ConnectionViewModel));
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Unsubscribing first stops a replaced editor from still raising context changes. The new
    /// editor may be null, in which case nothing is subscribed.
    /// </summary>
    private void RefreshConnectionViewModel()
    {
        if (ConnectionViewModel != null)
        {
            ConnectionViewModel.PropertyChanged -= ConnectionViewModel_PropertyChanged;
        }
        // Create a new connection viewmodel
        ConnectionViewModel = DatabaseViewModelSwitcher.Get(Context.DatabaseConnectionSettings.Platform).Create(Context.DatabaseConnectionSettings);
        if (ConnectionViewModel != null)
        {
            ConnectionViewModel.PropertyChanged += ConnectionViewModel_PropertyChanged;
        }
    }

    private void ConnectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Notify context that we've updated the connection settings.
        _skipContextChanges = true;
        // The finally block resets the flag even if a context handler throws, so later outside
        // changes still refresh the editor.
        try
        {
            Context.RaiseChanges(ImportWizardContextChanges.DatabaseConnectionSettings);
        }
        finally
        {
            _skipContextChanges = false;
        }
    }

    /// <inheritdoc />
    protected override void ApplyContextChanges(ImportWizardContextChangedEventArgs changes)
    {
        if (!_skipContextChanges)
        {
            if (changes == null || changes.Change == ImportWizardContextChanges.DatabaseConnectionSettings)
            {
                RefreshConnectionViewModel();
            }
        }
        base.ApplyContextChanges(changes);
    }

    #endregion

    /// <summary>
    /// Creates a new instance of <see cref="DatabaseConnectionPageViewModel"/>.
    /// </summary>
    public DatabaseConnectionPageViewModel(IDatabaseViewModelSwitcher databaseViewModelSwitcher)
        : base("DatabaseConnection", Resources.DatabaseConnectionPage_Caption, Resources.DatabaseConnectionPage_Description, false, ImportWizardType.Classic)
    {
        DatabaseViewModelSwitcher = databaseViewModelSwitcher;
    }
}
