/*
 * Backs the export and preview dialogs through one abstract base that loads the export settings
 * once in its constructor and copies the saved custom code roots into an observable list. Most
 * export options are properties that write straight through to that settings object. Button
 * presses go through Pressed: Preview and Export first check prerequisites, and the saving
 * commands then copy the edited root list back into the settings and save application settings,
 * export settings and the current module's settings. The three sealed subclasses differ in which
 * command they pass as the main action and in how they select the export module at construction.
 * The remote variant also replaces the step that applies changes before saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Services;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.Data;
using SolveLix.ViewModels.Dialogs;

using IOPath = System.IO.Path;

namespace SolveLix.CodeCruiser.ViewModels.Export
{
	/// <summary>
	/// Export dialog
	/// </summary>
	public abstract class ExportDialogViewModel : StandardDialogContentViewModel
	{
		#region Data members

		private readonly ICodeCruiserDialogCommands              _commands;
		private readonly IExportModuleManager                    _exportModuleManager;
		private readonly IViewModelSolutionService               _solutionService;
		private readonly IOpenDialogService                      _openDialogService;
		private readonly ISolutionExportSettingsService          _exportSettingsService;
		private readonly ISettingsService                        _settingsService;
		private readonly IWindowsService                         _windowsService;
		/// <summary>
		/// Loaded once in the constructor and changed in place by every option setter; it reaches
		/// disk only when Save, SaveAs, Preview or Export is pressed.
		/// </summary>
		private readonly SolutionExportSettings                  _exportSettings;
		/// <summary>
		/// Typed as object because it holds a list selection; the remove command acts only when it
		/// holds a string.
		/// </summary>
		private object                                           _selectedCustomCodeRootItem;
		/// <summary>
		/// Starts empty rather than null, so the paste field binds to empty text.
		/// </summary>
		private string                                           _customCodeRootsBulkPasteText = string.Empty;

		#endregion

		/// <summary>
		/// Working copy of the roots edited in the dialog; PushCustomCodeRootsToExportSettings
		/// copies it into the settings only when a saving button is pressed, so until then the
		/// settings object keeps its earlier roots.
		/// </summary>
		public ObservableCollection<string> CustomCodeRoots { get; } = new ObservableCollection<string>();

		/// <summary>
		/// Constructor
		/// </summary>
		protected ExportDialogViewModel(ICommandFactory                     commandFactory,
		                                ICodeCruiserDialogCommands          commands,
		                                IDialogCommand                      exportCommand,
		                                IExportModuleManager                exportModuleManager,
		                                IViewModelSolutionService           solutionService,
		                                IOpenDialogService                  openDialogService,
		                                ISolutionExportSettingsService      exportSettingsService,
		                                ISettingsService                    settingsService,
		                                IWindowsService                     windowsService)
			: base(new[] {commands.Save, commands.SaveAs, exportCommand, commands.Cancel}, exportCommand, commands.Cancel, false)
		{
			_commands              = commands;
			_exportModuleManager   = exportModuleManager;
			_solutionService       = solutionService;
			_openDialogService     = openDialogService;
			_exportSettingsService = exportSettingsService;
			_settingsService       = settingsService;
			_windowsService        = windowsService;
			// Settings are loaded before the roots are copied and before the export path check
			// below, since both read them.
			_exportSettings        = exportSettingsService.LoadSettings();

			foreach (string path in _exportSettings.GetCustomCodeRoots())
			{
				CustomCodeRoots.Add(path);
			}

			RegisterCommands(commandFactory);
			
			// An empty path, or for YAML projects a path equal to the service default (ignoring
			// case), is replaced; e.g. a YAML solution at C:\Work\App whose stored path equals
			// DefaultExportPath gets C:\Work\App\src.
			if (string.IsNullOrEmpty(_exportSettings.ExportPath) || IsLegacyYamlDefaultExportPath(_exportSettings.ExportPath))
			{
				_exportSettings.ExportPath = ResolveDefaultExportPath();
			}
		}

		/// <summary>
		/// Only YAML projects with a solution path can match, so a non-YAML project keeps its
		/// stored path even when it equals the service default.
		/// </summary>
		private bool IsLegacyYamlDefaultExportPath(string exportPath)
		{
			if (!IsYamlProject || string.IsNullOrEmpty(Solution.SolutionPath))
			{
				return false;
			}

			return string.Equals(exportPath, _solutionService.DefaultExportPath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Uses the same YAML condition as the check above: YAML projects with a solution path
		/// export into its src subfolder, and all others get the service's default path.
		/// </summary>
		private string ResolveDefaultExportPath()
		{
			if (IsYamlProject && !string.IsNullOrEmpty(Solution.SolutionPath))
			{
				return IOPath.Combine(Solution.SolutionPath, "src");
			}

			return _solutionService.DefaultExportPath;
		}

		/// <summary>
		/// Selected item in the custom code roots list
		/// </summary>
		public object SelectedCustomCodeRootItem
		{
			get
			{
				return _selectedCustomCodeRootItem;
			}
			set
			{
				// The static Equals handles null on either side, so clearing an already empty
				// selection raises no notification.
				if (Equals(_selectedCustomCodeRootItem, value))
				{
					return;
				}

				_selectedCustomCodeRootItem = value;
				OnPropertyChanged(nameof(SelectedCustomCodeRootItem));
			}
		}

		/// <summary>
		/// Paste target for multiple roots: lines or semicolons
		/// </summary>
		public string CustomCodeRootsBulkPasteText
		{
			get
			{
				return _customCodeRootsBulkPasteText;
			}
			set
			{
				if (_customCodeRootsBulkPasteText == value)
				{
					return;
				}

				_customCodeRootsBulkPasteText = value;
				OnPropertyChanged(nameof(CustomCodeRootsBulkPasteText));
			}
		}

		/// <summary>
		/// Command to add a custom code root
		/// </summary>
		public ICommand AddCustomCodeRootCommand { get; private set; }

		/// <summary>
		/// Command to remove selected custom code root
		/// </summary>
		public ICommand RemoveSelectedCustomCodeRootCommand { get; private set; }

		/// <summary>
		/// Parses the bulk paste field (newlines, semicolons) and adds each path that is not already listed
		/// </summary>
		public ICommand MergeCustomCodeRootsFromBulkTextCommand { get; private set; }

		/// <summary>
		/// Command to select export path
		/// </summary>
		public ICommand SelectExportPathCommand { get; private set; }

		/// <summary>
		/// True for binary projects
		/// </summary>
		public bool IsBinaryProject => Solution.SerializationType == SerializationType.Binary;

		/// <summary>
		/// True for YAML projects
		/// </summary>
		public bool IsYamlProject => Solution.SerializationType == SerializationType.YamlProject;

		/// <summary>
		/// Export path and custom code sections are only for binary solutions
		/// </summary>
		public bool ShowExportPathAndCustomCodeSections => IsBinaryProject;

		/// <summary>
		/// Hint for YAML: edits in Sources apply on next export
		/// </summary>
		public string SourcesCustomizationHint =>
			"Edits in Sources are reapplied on the next export and merged with Designer changes to existing entities and screens.";

		/// <summary>
		/// Fixed export output for YAML workspaces
		/// </summary>
		public string YamlWorkspaceExportPath
		{
			// Null unless the solution is YAML and has a path; otherwise the same src folder that
			// ResolveDefaultExportPath and the local dialog assign.
			get
			{
				if (!IsYamlProject || string.IsNullOrEmpty(Solution.SolutionPath))
				{
					return null;
				}

				return IOPath.Combine(Solution.SolutionPath, "src");
			}
		}

		/// <summary>
		/// Origin code folder of YAML workspaces
		/// </summary>
		public string YamlWorkspaceOriginPath
		{
			// Returns the .origin folder under the solution path, and null under the same
			// conditions as YamlWorkspaceExportPath.
			get
			{
				if (!IsYamlProject || string.IsNullOrEmpty(Solution.SolutionPath))
				{
					return null;
				}

				return IOPath.Combine(Solution.SolutionPath, ".origin");
			}
		}

		/// <summary>
		/// Current export settings (for dialog subclasses)
		/// </summary>
		protected SolutionExportSettings ExportSettings => _exportSettings;

		/// <summary>
		/// Where custom code roots are persisted for YAML projects
		/// </summary>
		public string YamlWorkspaceCustomCodeHint
		{
			get
			{
				// The shown file path comes from WorkspaceExportSettings for the solution path;
				// outside YAML projects with a path the hint is null.
				if (!IsYamlProject || string.IsNullOrEmpty(Solution.SolutionPath))
				{
					return null;
				}

				return $"Custom code roots are saved in: {WorkspaceExportSettings.GetFilePath(Solution.SolutionPath)}";
			}
		}

		#region Parameters

		public bool ExportWindowsClient
		{
			get
			{
				return _exportSettings.ExportWindowsClient;
			}
			// Option setters write straight into the shared settings object without an equality
			// check, so every assignment raises a notification.
			set
			{
				_exportSettings.ExportWindowsClient = value;
				OnPropertyChanged(nameof(ExportWindowsClient));
			}
		}

		public bool ExportWebAngularClient
		{
			get
			{
				return _exportSettings.ExportWebAngularClient;
			}
			set
			{
				// Turning the web client off first clears the Windows, Linux and Android hybrid
				// flags in the settings; turning it on leaves them as they were.
				if (!value)
				{
					_exportSettings.ExportWindowsHybridClient = false;
					_exportSettings.ExportLinuxHybridClient = false;
					_exportSettings.ExportAndroidHybridClient = false;
				}

				_exportSettings.ExportWebAngularClient = value;
				OnPropertyChanged(nameof(ExportWebAngularClient));
				// The dependent properties are notified so bindings reread the flags after the web
				// client changes.
				OnPropertiesChanged(nameof(ExportWindowsHybridClient),
				                    nameof(ExportLinuxHybridClient),
				                    nameof(ExportMobileApp));
			}
		}

		public bool ExportWindowsHybridClient
		{
			get
			{
				return _exportSettings.ExportWindowsHybridClient;
			}
			set
			{
				_exportSettings.ExportWindowsHybridClient = value;
				OnPropertyChanged(nameof(ExportWindowsHybridClient));
			}
		}

		public bool ExportLinuxHybridClient
		{
			get
			{
				return _exportSettings.ExportLinuxHybridClient;
			}
			set
			{
				_exportSettings.ExportLinuxHybridClient = value;
				OnPropertyChanged(nameof(ExportLinuxHybridClient));
			}
		}

		public bool ExportMobileApp
		{
			get
			{
				return _exportSettings.ExportMobileApp;
			}
			set
			{
				_exportSettings.ExportMobileApp = value;
				// Enabling the mobile app forces the web client on, without the clearing logic of
				// the web client setter; disabling it leaves the web client unchanged, and both
				// properties are notified either way.
				if (value)
				{
					_exportSettings.ExportWebAngularClient = true;
				}
				OnPropertyChanged(nameof(ExportMobileApp));
				OnPropertyChanged(nameof(ExportWebAngularClient));
			}
		}

		public bool UseCdnForJsLibraries
		{
			get
			{
				return _exportSettings.UseCdnForJsLibraries;
			}
			set
			{
				_exportSettings.UseCdnForJsLibraries = value;
				OnPropertyChanged(nameof(UseCdnForJsLibraries));
			}
		}

		public bool ExportCRUDTests
		{
			get
			{
				return _exportSettings.ExportCRUDTests;
			}
			set
			{
				_exportSettings.ExportCRUDTests = value;
				OnPropertyChanged(nameof(ExportCRUDTests));
			}
		}

		public bool SeedTestData
		{
			get
			{
				return _exportSettings.SeedTestData;
			}
			set
			{
				_exportSettings.SeedTestData = value;
				OnPropertyChanged(nameof(SeedTestData));
			}
		}

		public bool RunSolution
		{
			get
			{
				return _exportSettings.RunSolution;
			}
			set
			{
				_exportSettings.RunSolution = value;
				OnPropertyChanged(nameof(RunSolution));
			}
		}

		public bool OpenSolution
		{
			get
			{
				return _exportSettings.OpenSolution;
			}
			set
			{
				_exportSettings.OpenSolution = value;
				OnPropertyChanged(nameof(OpenSolution));
			}
		}

		public bool ImportCustomCode
		{
			get
			{
				return _exportSettings.ImportCustomCode;
			}
			set
			{
				_exportSettings.ImportCustomCode = value;
				OnPropertyChanged(nameof(ImportCustomCode));
			}
		}

		public bool ImportCustomCodeFromOlderExport
		{
			get
			{
				return _exportSettings.ImportCustomCodeFromOlderExport;
			}
			set
			{
				_exportSettings.ImportCustomCodeFromOlderExport = value;
				OnPropertyChanged(nameof(ImportCustomCodeFromOlderExport));
			}
		}

		public string ExportPath
		{
			get
			{
				return _exportSettings.ExportPath;
			}
			// Also assigned by the select-folder command and, for YAML projects, by the local
			// dialog's constructor.
			set
			{
				_exportSettings.ExportPath = value;
				OnPropertyChanged(nameof(ExportPath));
			}
		}

		#endregion

		#region StandardDialogViewModel

		/// <summary>
		/// On Any Button is Clicked
		/// </summary>
		public override bool Pressed(IDialogCommand command)
		{
			// When the prerequisite check fails, the error is shown inside CheckPreRequirements
			// and false is returned before any save step or the base handler runs.
			if (ReferenceEquals(command, _commands.Preview) || ReferenceEquals(command, _commands.Export))
			{
				if (!CheckPreRequirements())
				{
					return false;
				}
			}

			// Saving order: the edited roots go into the settings, the dialog-specific changes are
			// applied, then application settings, export settings and the current module's
			// settings for the solution are saved.
			if (ReferenceEquals(command, _commands.Save) || ReferenceEquals(command, _commands.Preview) || ReferenceEquals(command, _commands.Export))
			{
				// Roots must be pushed before SaveSettings; otherwise list edits made in the
				// dialog would not reach the saved settings.
				PushCustomCodeRootsToExportSettings();
				ApplyExportChanges();
				_settingsService.Save();
				_exportSettingsService.SaveSettings(_exportSettings);
				_exportModuleManager.Current.SaveSettings(Solution);
			}

			// SaveAs writes the settings to a JSON file chosen by the user and, unlike the branch
			// above, does not call ApplyExportChanges.
			if (ReferenceEquals(command, _commands.SaveAs))
			{
				string filename = _openDialogService.SaveFile("Save export settings as", ".json", "JSON file (*.json)|*.json", null, "SaveAsSettings");

				// A null or empty file name returns false before anything is saved.
				if (string.IsNullOrEmpty(filename))
				{
					return false;
				}

				PushCustomCodeRootsToExportSettings();
				_settingsService.Save();
				_exportSettingsService.SaveSettings(filename, _exportSettings);
				_exportModuleManager.Current.SaveSettings(Solution);
			}

			// Every command that gets past the checks above, including Cancel, ends in the base
			// handler.
			return base.Pressed(command);
		}

		/// <summary>
		/// Current solution
		/// </summary>
		private Solution Solution => _solutionService.Value;

		/// <summary>
		/// Runs only for Save, Preview and Export, after the roots are pushed and before saving;
		/// the base version applies the settings to the current solution.
		/// </summary>
		protected virtual void ApplyExportChanges()
		{
			_exportSettings.ApplyChanges(Solution);
		}

		#endregion

		#region Custom code roots

		private void PushCustomCodeRootsToExportSettings()
		{
			// ToList passes a snapshot, so later edits to the observable list do not reach the
			// settings until the next push.
			_exportSettings.SetCustomCodeRoots(CustomCodeRoots.ToList());
		}

		/// <summary>
		/// Splits on semicolons, carriage returns and line feeds and yields trimmed non-empty
		/// parts; e.g. the text "C:\A; C:\B" followed by two line breaks yields C:\A and C:\B.
		/// Whitespace-only input yields nothing, and duplicates are not removed here.
		/// </summary>
		private static IEnumerable<string> ParseCustomCodeRootTextParts(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				yield break;
			}

			foreach (string part in text.Split(new[] {';', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries))
			{
				string trimmed = part.Trim();
				// A part made only of spaces survives RemoveEmptyEntries but becomes empty after
				// Trim, so it is dropped here.
				if (!string.IsNullOrEmpty(trimmed))
				{
					yield return trimmed;
				}
			}
		}

		#endregion

		#region Commands

		private void RegisterCommands(ICommandFactory commandFactory)
		{
			AddCustomCodeRootCommand = commandFactory.CreateCommand("AddCustomCodeRoot", () =>
			{
				// The folder picker starts at the most recently listed root and gets null when the
				// list is empty.
				string initialFolder = CustomCodeRoots.LastOrDefault() ?? CustomCodeRoots.FirstOrDefault();
				string selectedFolder = _openDialogService.OpenFolder("Add custom code folder (each folder is one root; repeat to add more)",
				                                                      null,
				                                                      initialFolder);

				// A null or blank result adds nothing.
				if (string.IsNullOrWhiteSpace(selectedFolder))
				{
					return;
				}

				// Duplicates are detected ignoring case, so C:\Code and c:\code count as the same
				// root.
				if (CustomCodeRoots.Any(path => string.Equals(path, selectedFolder, StringComparison.OrdinalIgnoreCase)))
				{
					return;
				}

				CustomCodeRoots.Add(selectedFolder);
			});

			RemoveSelectedCustomCodeRootCommand = commandFactory.CreateCommand("RemoveSelectedCustomCodeRoot", () =>
			{
				// Removes only when the selection is a string, then clears the selection.
				if (!(SelectedCustomCodeRootItem is string selectedPath))
				{
					return;
				}

				CustomCodeRoots.Remove(selectedPath);
				SelectedCustomCodeRootItem = null;
			});

			MergeCustomCodeRootsFromBulkTextCommand = commandFactory.CreateCommand("MergeCustomCodeRootsFromBulkText", () =>
			{
				foreach (string part in ParseCustomCodeRootTextParts(CustomCodeRootsBulkPasteText))
				{
					// Each part is checked against the list as it grows, so a root repeated within
					// the pasted text is added once, again ignoring case.
					if (CustomCodeRoots.Any(p => string.Equals(p, part, StringComparison.OrdinalIgnoreCase)))
					{
						continue;
					}

					CustomCodeRoots.Add(part);
				}

				// The paste field is emptied even when every part was a duplicate.
				CustomCodeRootsBulkPasteText = string.Empty;
			});

			SelectExportPathCommand = commandFactory.CreateCommand("SelectExportPath", () =>
			{
				// The ?? keeps the current path when the folder picker returns null.
				ExportPath = _openDialogService.OpenFolder("Select export folder", null, ExportPath) ?? ExportPath;
			});
		}

		private bool CheckPreRequirements()
		{
			bool preReqs;
			string errorMessage;

			// The module check runs inside a cursor scope that ends when the using block exits,
			// before any error dialog appears.
			using (CursorService.AppStarting(this))
			{
				preReqs = _exportModuleManager.Current.CheckPreRequirements(Solution, out errorMessage);
			}

			if (preReqs)
			{
				return true;
			}

			// errorMessage is the text returned through the module's out parameter.
			_windowsService.ShowError(errorMessage, "Export validation failed");

			return false;
		}

		#endregion
	}
	
	/// <summary>
	/// Local export dialog: Export is its main command, and it selects the local export module.
	/// </summary>
	[ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
	public sealed class ExportLocalDialogViewModel : ExportDialogViewModel
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ExportLocalDialogViewModel(ICodeCruiserDialogCommands     commands,
		                                  ICommandFactory                commandFactory,
		                                  IExportModuleManager           exportModuleManager,
		                                  IViewModelSolutionService      solutionService,
		                                  IOpenDialogService             openDialogService,
		                                  ISolutionExportSettingsService exportSettingsService,
		                                  ISettingsService               settingsService,
		                                  IWindowsService                windowsService)
			: base(commandFactory, commands, commands.Export, exportModuleManager, solutionService, openDialogService, exportSettingsService, settingsService, windowsService)
		{
			// The module is chosen after the base constructor has loaded the settings and created
			// the commands.
			exportModuleManager.SetCurrentLocal();

			// For YAML projects with a solution path, the export path is set to its src folder,
			// overriding whatever the base constructor kept or defaulted; assigning through
			// ExportPath also raises its notification.
			if (IsYamlProject && !string.IsNullOrEmpty(solutionService.Value.SolutionPath))
			{
				ExportPath = IOPath.Combine(solutionService.Value.SolutionPath, "src");
			}
		}
	}

	/// <summary>
	/// Remote export dialog: it keeps its own solution service reference because the base one is
	/// private, and it selects the remote module with the sign-in service.
	/// </summary>
	[ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
	public sealed class ExportRemoteDialogViewModel : ExportDialogViewModel
	{
		private readonly IViewModelSolutionService _solutionService;

		/// <summary>
		/// Constructor
		/// </summary>
		public ExportRemoteDialogViewModel(ICodeCruiserDialogCommands     commands,
		                                   ICommandFactory                commandFactory,
		                                   IExportModuleManager           exportModuleManager,
		                                   IViewModelSolutionService      solutionService,
		                                   IOpenDialogService             openDialogService,
		                                   ISolutionExportSettingsService exportSettingsService,
		                                   ISettingsService               settingsService,
		                                   IWindowsService                windowsService,
		                                   ISignInService                 signInService)
			: base(commandFactory, commands, commands.Export, exportModuleManager, solutionService, openDialogService, exportSettingsService, settingsService, windowsService)
		{
			_solutionService = solutionService;
			exportModuleManager.SetCurrentRemote(signInService);
		}

		protected override void ApplyExportChanges()
		{
			// Replaces the base ApplyChanges step with the remote variant, which also receives the
			// current export path.
			ExportSettings.ApplyRemoteChanges(Solution, ExportPath);
		}

		private Solution Solution => _solutionService.Value;
	}

	/// <summary>
	/// Preview dialog: Preview is its main command, and it selects the remote module with the extra
	/// true argument.
	/// </summary>
	[ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
	public sealed class PreviewDialogViewModel : ExportDialogViewModel
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PreviewDialogViewModel(ICodeCruiserDialogCommands     commands,
		                              ICommandFactory                commandFactory,
		                              IExportModuleManager           exportModuleManager,
		                              IViewModelSolutionService      solutionService,
		                              IOpenDialogService             openDialogService,
		                              ISolutionExportSettingsService exportSettingsService,
		                              ISettingsService               settingsService,
		                              IWindowsService                windowsService,
		                              ISignInService                 signInService)
			: base(commandFactory, commands, commands.Preview, exportModuleManager, solutionService, openDialogService, exportSettingsService, settingsService, windowsService)
		{
			exportModuleManager.SetCurrentRemote(signInService, true);
		}
	}
}
