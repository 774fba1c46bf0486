using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Services.Contracts.Configuration;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView.Attributes;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace SolveLix.CodeCruiser.ViewModels.Data.Settings
{
	/// <summary>
	/// Saves and restores the solution settings
	/// </summary>
	public sealed class SolutionLayoutService :
		ISolutionLayoutService,
		IInitializeOnStartService
	{
		private static readonly DataContractJsonSerializer RecentSerializer = new DataContractJsonSerializer(typeof(string[]));

		private static readonly DataContractJsonSerializer SolutionLayoutSerializer = new DataContractJsonSerializer(typeof(SolutionLayoutSettings));

		public SolutionLayoutService(
			IConfigurationService configurationService,
			ISettingsService settingsService)
		{
			ConfigurationService = configurationService;
			SettingsService = settingsService;

			// Loaded once at construction; later changes to the file on disk are not picked up.
			RecentSolutions = new ObservableCollection<string>(LoadRecent());
		}

		private IConfigurationService ConfigurationService { get; set; }

		private ISettingsService SettingsService { get; set; }

		public ObservableCollection<string> RecentSolutions { get; }

		public void SaveSettings(string solutionFileHash, SolutionLayoutSettings settings)
		{
			// FileMode.Create truncates an existing file, so the previous layout is fully
			// replaced.
			using (Stream stream = new FileStream(GetSolutionLayoutFilePath(solutionFileHash), FileMode.Create))
			{
				SolutionLayoutSerializer.WriteObject(stream, settings);
			}
		}

		public SolutionLayoutSettings LoadSettings(string solutionFileHash)
		{
			string filePath = GetSolutionLayoutFilePath(solutionFileHash);
			// Null means no layout was saved yet; unlike LoadRecent, a corrupt file throws here.
			if (!File.Exists(filePath))
				return null;

			using (Stream stream = File.OpenRead(filePath))
			{
				return (SolutionLayoutSettings)SolutionLayoutSerializer.ReadObject(stream);
			}
		}

		/// <summary>
		/// Moves an existing path to the front instead of listing it twice. Trimming runs before
		/// the insert, so the list can end up one longer than RecentCount: with RecentCount 5 and 5
		/// entries, nothing is removed and the list grows to 6.
		/// </summary>
		public void AddRecent(string path)
		{
			RecentSolutions.Remove(path);

			// RecentCount zero or negative empties the list before the new path is added.
			while (RecentSolutions.Count > SettingsService.Common.RecentCount)
			{
				RecentSolutions.RemoveAt(RecentSolutions.Count - 1);
			}

			RecentSolutions.Insert(0, path);

			SaveRecent(RecentSolutions.ToArray());
		}

		private string GetSolutionLayoutFilePath(string solutionFilePath)
		{
			return Path.Combine(ConfigurationService.SolutionLayoutPath, solutionFilePath + ".json");
		}

		private string[] LoadRecent()
		{
			if (!File.Exists(ConfigurationService.RecentSolutionsFullPath))
				return Array.Empty<string>();

			using (Stream stream = File.OpenRead(ConfigurationService.RecentSolutionsFullPath))
			{
				try
				{
					// An unreadable or corrupt file, or a JSON null, yields an empty list so
					// startup still succeeds.
					return ((string[])RecentSerializer.ReadObject(stream)) ?? Array.Empty<string>();
				}
				catch (Exception)
				{
					return Array.Empty<string>();
				}
			}
		}

		private void SaveRecent(string[] recent)
		{
			using (Stream stream = new FileStream(ConfigurationService.RecentSolutionsFullPath, FileMode.Create))
			{
				RecentSerializer.WriteObject(stream, recent);
			}
		}

		int IInitializeOnStartService.ConfigurationIndex => 0;

		void IInitializeOnStartService.Initialize()
		{
		}
	}

	/// <summary>
	/// Root object of the solution layout settings
	/// </summary>
	[DataContract]
	public sealed class SolutionLayoutSettings
	{
		/// <summary>
		/// The selected item in the solution item or <c>null</c> if no item is selected
		/// </summary>
		[DataMember]
		public string SelectedItemPath { get; set; }

		/// <summary>
		/// The list of opened panes or <c>null</c> if no pane is opened
		/// </summary>
		[DataMember]
		public OpenedPane[] OpenedPanes { get; set; }
	}

	/// <summary>
	/// Defines a single opened pane
	/// </summary>
	[DataContract]
	public sealed class OpenedPane
	{
		/// <summary>
		/// The document item which is the whole pane
		/// </summary>
		[DataMember]
		public string DocumentItem { get; set; }

		/// <summary>
		/// The sub-item of the document item which is currently selected
		/// </summary>
		[DataMember]
		public string SelectedItem { get; set; }

		/// <summary>
		/// Defines, whether the current pane is opened in preview mode
		/// </summary>
		[DataMember]
		public bool IsPreview { get; set; }
	}
}
