/*
 * Wizard page for platform-specific database settings, shown only when the current platform
 * supplies such an editor. It follows the same cycle as the connection page. A
 * DatabaseConnectionSettings change, or null change arguments, rebuilds the editor through the
 * switcher's CreateSpecific and moves the PropertyChanged subscription. Edits in the editor are
 * raised back as a DatabaseConnectionSettings change under a flag that stops the page from
 * rebuilding itself.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;

/// <summary>
/// Database platform settings
/// </summary>
[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class DatabasePlatformSettingsPageViewModel : ImportWizardPageViewModel
{
    #region Privat properties

    private IDatabaseViewModelSwitcher DatabaseViewModelSwitcher { get; set; }


    #endregion

    #region Properties

    private IDatabasePlatformSettingsViewModel _viewModel;

    /// <summary>
    /// Set only for the duration of this page's own RaiseChanges call.
    /// </summary>
    private bool _skipContextChanges;

    /// <summary>
    /// Viewmodel for the platform specific settings
    /// </summary>
    public IDatabasePlatformSettingsViewModel ViewModel
    {
        get => _viewModel;
        private set
        {
            _viewModel = value;
            OnPropertyChanged(nameof(ViewModel));
        }
    }

    #endregion

    #region Methods

    private void RefreshConnectionViewModel()
    {
        if (ViewModel != null)
        {
            ViewModel.PropertyChanged -= ConnectionViewModel_PropertyChanged;
        }
        // Create a new connection viewmodel
        ViewModel = DatabaseViewModelSwitcher.Get(Context.DatabaseConnectionSettings.Platform).CreateSpecific(Context.DatabaseConnectionSettings);
        // When CreateSpecific returns null, no handler is attached and GetIsVisible reports the
        // page as hidden.
        if (ViewModel != null)
        {
            ViewModel.PropertyChanged += ConnectionViewModel_PropertyChanged;
        }
    }

    private void ConnectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Notify context that we've updated the connection settings.
        _skipContextChanges = true;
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
        // A DatabaseConnectionSettings change this page did not raise, such as one from the
        // connection page editing the same settings, rebuilds this editor. A change this page
        // raised itself does not.
        if (!_skipContextChanges)
        {
            if (changes == null || changes.Change == ImportWizardContextChanges.DatabaseConnectionSettings)
            {
                RefreshConnectionViewModel();
            }
        }
        base.ApplyContextChanges(changes);
    }

    /// <inheritdoc />
    public override bool GetIsVisible(ImportWizardContextChangedEventArgs changes)
    {
        // The change arguments are ignored. Visibility depends only on whether the last refresh
        // produced an editor.
        return ViewModel != null;
    }

    #endregion

    /// <summary>
    /// Creates a new instance of <see cref="DatabasePlatformSettingsPageViewModel"/>.
    /// </summary>
    public DatabasePlatformSettingsPageViewModel(IDatabaseViewModelSwitcher databaseViewModelSwitcher)
        : base("DatabaseConnection", Resources.DatabasePlatformSettingsPage_Caption, Resources.DatabasePlatformSettingsPage_Description, false, ImportWizardType.Classic)
    {
        DatabaseViewModelSwitcher = databaseViewModelSwitcher;
    }
}
