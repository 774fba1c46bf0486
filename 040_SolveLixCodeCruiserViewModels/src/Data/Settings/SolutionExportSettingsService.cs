/*
 * Persists the export settings of the currently open solution. UpdateSolution supplies the
 * solution context, and SaveSettings and LoadSettings use it to build a per-solution JSON file
 * under the configured layout folder. For solutions serialized as JSON, a second workspace
 * settings file at the solution path is written alongside. On load, that file overrides the import
 * flag and the custom code roots. UpdateSolution must have run before saving or loading, because
 * the context is read without a null check.
 */
using SolveLix.CodeCruiser.Data.Contracts.Services;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Services.Contracts.Configuration;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView.Attributes;
using System.IO;

namespace SolveLix.CodeCruiser.ViewModels.Data.Settings
{
	/// <summary>
	/// Serialize and deserialize solution export settings
	/// </summary>
	public sealed class SolutionExportSettingsService :
		 ISolutionExportSettingsService,
		 IInitializeOnStartService,
		 ISolutionObserver
	{
		public SolutionExportSettingsService(IConfigurationService configurationService)
		{
			ConfigurationService = configurationService;
		}

		private IViewModelSolutionServiceContext SolutionServiceContext { get; set; }

		private IConfigurationService ConfigurationService { get; set; }

		public void SaveSettings(SolutionExportSettings settings)
		{
			if (!SolutionServiceContext.HasSolution)
				return;

			string filePath = GetFilePath();
			SaveSettings(filePath, settings);

			// Only JSON-serialized solutions also get the workspace copy next to the solution
			// path.
			if (SolutionServiceContext.Value.SerializationType == SerializationType.Json)
			{
				var workspaceSettings = WorkspaceExportSettings.FromSolutionExport(settings);
				WorkspaceExportSettings.Serialize(SolutionServiceContext.Value.SolutionPath, workspaceSettings);
			}
		}

		/// <summary>
		/// Writes to any given path without needing an open solution.
		/// </summary>
		public void SaveSettings(string filePath, SolutionExportSettings settings)
		{
			SolutionExportSettings.Serialize(filePath, settings);
		}

		public SolutionExportSettings LoadSettings()
		{
			if (!SolutionServiceContext.HasSolution)
				return null;

			string filePath = GetFilePath();
			var settings = SolutionExportSettings.Deserialize(filePath);

			if (SolutionServiceContext.Value.SerializationType == SerializationType.Json)
			{
				var workspaceSettings = WorkspaceExportSettings.TryDeserialize(SolutionServiceContext.Value.SolutionPath);
				// Without a workspace file, the per-solution settings are returned unchanged.
				if (workspaceSettings != null)
				{
					// A missing flag in the workspace file keeps the value read from the
					// per-solution file.
					if (workspaceSettings.ImportCustomCode != null)
						settings.ImportCustomCode = workspaceSettings.ImportCustomCode.Value;

					// Wraps the workspace paths in a temporary settings object so
					// GetCustomCodeRoots can derive roots from them; a null path list becomes
					// empty.
					var workspacePaths = new SolutionExportSettings
					{
						CustomCodePath = workspaceSettings.CustomCodePath,
						CustomCodePaths = workspaceSettings.CustomCodePaths ?? new System.Collections.Generic.List<string>()
					};
					settings.SetCustomCodeRoots(workspacePaths.GetCustomCodeRoots());
				}
			}

			return settings;
		}

		private string GetFilePath()
		{
			string filePath = SolutionServiceContext.GetSolutionFilePathHash();

			// For example, hash "abc" gives "abc.export.json" inside the configured
			// SolutionLayoutPath folder.
			return Path.Combine(ConfigurationService.SolutionLayoutPath, $"{filePath}.export.json");
		}

		int IInitializeOnStartService.ConfigurationIndex => 2;

		void IInitializeOnStartService.Initialize()
		{
		}

		void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context)
		{
			// Stores the context used by every later save and load.
			SolutionServiceContext = context;
		}

		void ISolutionObserver.SaveSolutionLayout(SolutionLayoutSettings settings)
		{
		}

		void ISolutionObserver.RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, SolutionLayoutSettings settings)
		{
		}
	}
}
