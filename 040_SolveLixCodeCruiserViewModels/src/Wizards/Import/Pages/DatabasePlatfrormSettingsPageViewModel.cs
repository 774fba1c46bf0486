/*
 * Import wizard page that hosts a platform-specific connection settings view model, created by the
 * switcher for the platform in the wizard context's connection settings. The inner view model is
 * rebuilt on a connection settings change or a full refresh (null changes). Edits inside it are
 * raised back to the context as connection settings changes. A flag stops the page from rebuilding
 * in response to its own raised change, and the page is visible only while a view model exists.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
	public sealed class DatabasePlatfrormSettingsPageViewModel : ImportWizardPageViewModel
	{
		IDatabasePlatformSettingsViewModel _viewModel;
		bool _skipContextChanges;

		public DatabasePlatfrormSettingsPageViewModel(IDatabaseViewModelSwitcher databaseViewModelSwitcher) : base("DatabaseConnection", Resources.DatabasePlatformSettingsPage_Caption, Resources.DatabasePlatformSettingsPage_Description, false)
		{
			DatabaseViewModelSwitcher = databaseViewModelSwitcher;
		}
		IDatabaseViewModelSwitcher DatabaseViewModelSwitcher { get; set; }

		public IDatabasePlatformSettingsViewModel ViewModel
		{
			get { return _viewModel; }
			private set
			{
				_viewModel = value;
				OnPropertyChanged("ViewModel");
			}
		}
		private void RefreshConnectionViewModel()
		{
			// The old view model is unsubscribed before it is replaced, so its later changes no
			// longer reach the page.
			if (ViewModel != null) ViewModel.PropertyChanged -= ConnectionViewModel_PropertyChanged;
			ViewModel = DatabaseViewModelSwitcher.Get(Context.DatabaseConnectionSettings.Platform).CreateSpecific(Context.DatabaseConnectionSettings);
			if (ViewModel != null) ViewModel.PropertyChanged += ConnectionViewModel_PropertyChanged;
		}
		private void ConnectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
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

		public override bool GetIsVisible(ImportWizardContextChangedEventArgs changes)
		{
			return _viewModel != null;
		}
	}
}
