/*
 * Collects a requirements file and a target solution directory for the AI-driven import and stores
 * both in the shared wizard context. Browsing for a Word file extracts its body text into a
 * temporary .txt file and puts that path in Context.AiInputFilePath. A file ending in the
 * configured AI extension is passed through unchanged. Choosing a folder creates a subfolder named
 * after Context.SolutionName and records it, or records an error text if that fails. Next is
 * allowed only once a file is chosen and the directory holds no such error text.
 */
using DocumentFormat.OpenXml.Packaging;
using System;
using System.IO;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.ViewModels.Wizards;
using SolveLix.Services.Contracts.Commands;

namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages
{
	[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
	public sealed class PoweredByAiSolutionPropertiesPageViewModel : ImportWizardPageViewModel
	{
		private readonly IOpenDialogService _openDialogService;
		private readonly AiServiceOptions _aiServiceOptions;
		private string _selectedFileName;


		public PoweredByAiSolutionPropertiesPageViewModel(ICommandFactory commandFactory, IOpenDialogService openDialogService, AiServiceOptions aiServiceOptions)
			: base("PoweredByAiProperties", Resources.PoweredByAiSolutionPropertiesPage_Caption, Resources.PoweredByAiSolutionPropertiesPage_Description, wizardType: ImportWizardType.PoweredByAI)
		{
			BrowseFileCommand = commandFactory.CreateCommand("BrowseFile", BrowseFile, CanBrowseFile);
			SelectDirectoryCommand = commandFactory.CreateCommand("SelectProjectDirectory", SelectDirectory, CanSelectDirectory);
			_openDialogService = openDialogService;
			_aiServiceOptions = aiServiceOptions;
		}

		public System.Windows.Input.ICommand? BrowseFileCommand { get; private set; }
		public System.Windows.Input.ICommand? SelectDirectoryCommand { get; private set; }

		public string SelectedFileName
		{
			get => _selectedFileName;
			set
			{
				if (_selectedFileName != value)
				{
					_selectedFileName = value;
					OnPropertyChanged(nameof(SelectedFileName));
				}
			}
		}

		private void SelectDirectory()
		{
			var selected = _openDialogService.OpenFolder("Select Solution directory");
			if (string.IsNullOrEmpty(selected))
			{
				return;
			}
			// Example: folder C:\Work and solution name Shop give C:\Work\Shop.
			string path = Path.Combine(selected, Context.SolutionName);

			try { 
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}

				Context.SelectedProjectDirectory = path;
			}
			catch (Exception ex) { Context.SelectedProjectDirectory = $"Error creating subdirectory: {ex.Message}"; }

		}

		private void BrowseFile()
		{
			// The AI result filter is offered only when AiDiagnostics is on.
			SelectedFileName = _aiServiceOptions.AiDiagnostics
				? _openDialogService.OpenFile("Select requirements' or AI result file",".docx", "Word Documents (*.docx)|*.docx|AI result(*.cc-ai.zip)|*.cc-ai.zip")
				: _openDialogService.OpenFile("Select requirements' file", ".docx", "Word Documents (*.docx)|*.docx");

			// An empty name leaves AiInputFilePath as it was, but CanLeave still blocks Next
			// because SelectedFileName is empty.
			if (SelectedFileName.Length == 0) return;

			try {
				// Any file not ending in the AI extension is read as a Word document, so the
				// context gets a file path either way, or a Fail result if reading throws.
				Context.AiInputFilePath = SolveLix.Common.Monads.Result<string>.Success(
					SelectedFileName!.EndsWith(_aiServiceOptions.AiFileExtension) ? SelectedFileName : SaveTextToTempFile(ExtractTextFromDocx(SelectedFileName)));
			}
			catch (Exception ex) {
				Context.AiInputFilePath = SolveLix.Common.Monads.Result<string>.Fail($"Error reading file: {ex.Message}");
			}
		}

		private static string SaveTextToTempFile(string text)
		{
			// GetTempFileName creates an empty .tmp file; only the returned path's extension is
			// swapped, so the text goes into a new .txt file beside it.
			string tempPath = Path.ChangeExtension(Path.GetTempFileName(), ".txt");
			File.WriteAllText(tempPath, text);
			return tempPath;
		}

		private static string ExtractTextFromDocx(string filePath)
		{
			using var wordDoc = WordprocessingDocument.Open(filePath, false);
			// InnerText joins the body's text without paragraph separators.
			return wordDoc.MainDocumentPart!.Document.Body!.InnerText;
		}

		private bool IsProjectDirectoryValid()
		{
			return !string.IsNullOrWhiteSpace(Context.SelectedProjectDirectory) && !Context.SelectedProjectDirectory!.StartsWith("Error creating subdirectory:");
		}
		#region WizardPageViewModel members

		/// <summary>
		/// Directions other than Next use the base rule.
		/// </summary>
		public override bool CanLeave(WizardNavigation direction) => direction == WizardNavigation.Next
			? (!string.IsNullOrWhiteSpace(SelectedFileName) && IsProjectDirectoryValid())
			: base.CanLeave(direction);

		#endregion

		private bool CanSelectDirectory() => true;

		private bool CanBrowseFile() => true;

	}
}
