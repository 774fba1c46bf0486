/*
 * Runs a solution export on a remote build service and brings the generated solution back to the
 * local export folder. The constructor saves the solution and zips its ".project" folder; Perform
 * then logs in, builds a BuildTask record, validates the tariff, uploads it and polls the server
 * until it finishes. After that it downloads and unpacks the result, optionally applies an EF
 * migration and opens or launches the output. All steps share the _buildTask, _userBuildTask and
 * progress counters held in fields, so they must run in the order Perform calls them.
 */
namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
	using BusinessFramework.Client.Contracts.Connection;
	using BusinessFramework.Client.Contracts.Files;
	using BusinessFramework.Client.Contracts.Services;
	using BusinessFramework.Contracts.Actions;
	using SolveLix.CodeCruiser.ExportModule.Contracts;
	using SolveLix.CodeCruiser.Export.Services.Export;
	using SolveLix.CodeCruiser.Services.Contracts.AiChat;
	using SolveLix.CodeCruiser.Services.Contracts.Export;
	using SolveLix.CodeCruiser.Services.Contracts.Settings;
	using System.Text.Json;
	using System.Text.Json.Serialization;
	using SolveLix.CodeCruiser.Data.Contracts.Solution;
	using SolveLix.CodeCruiser.Export.Data.Sql;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
	using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
	using SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices;
	using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
	using SolveLix.Common;
	using SolveLix.Common.Logging;
	using SolveLix.Common.Progress;
	using SolveLix.Services.Contracts.Windows;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Threading;

	internal sealed class RemoteExportPerformer
	{
		private readonly SolveLix.CodeCruiser.Data.Solution _solution;
		private readonly string _projectArchivePath;
		private readonly SolutionExportSettings _solutionExportSettings;
		private readonly RemoteExportSettings _remoteExportSettings;
		private readonly RemoteExportSolutionSettings _remoteExportSolutionSettings;
		private readonly CancellationToken _cancellationToken;
		private readonly IUserBuildTaskQueryCollectionManager _userBuildTaskQueryCollectionManager;
		private readonly IWindowsService _windowsService;
		private readonly ISettingsService _settingsService;
		private readonly ICustomCodeService _customCodeService;
		private readonly SolveLix.CodeCruiser.Export.Data.Services.ExportTemplatePackOptions _templatePackOptions;
		private readonly ITestDataAiFiller? _testDataAiFiller;
		/// <summary>
		/// Cached SQL seed script. It is composed at most once per instance, and only when
		/// SeedTestData is on.
		/// </summary>
		private string? _seedTestDataScript;
		private BuildTask _buildTask;
		private UserBuildTaskQuery _userBuildTask;
		private readonly IProgress _progress;
		/// <summary>
		/// Running progress position. Each finished phase, and each observed server stage change,
		/// advances it by one.
		/// </summary>
		private int _progressStep;
		/// <summary>
		/// Starts at the stage every new BuildTask is created with, so the first refresh does not
		/// count the initial queued stage as progress.
		/// </summary>
		private int _previousBuildTaskStageId = (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStageType.QueuedForProcessing;
		/// <summary>
		/// Progress units reserved for the server-side build. InitializeProgress raises it,
		/// RefreshBuildTask spends it one stage at a time, and CompleteExportingSolutionStep adds
		/// whatever is left.
		/// </summary>
		private int _buildTaskSteps = 7;

		public RemoteExportPerformer(
			SolveLix.CodeCruiser.Data.Solution solution,
			SolutionExportSettings solutionExportSettings,
			RemoteExportSettings remoteExportSettings,
			RemoteExportSolutionSettings remoteExportSolutionSettings,
			ITrace trace,
			IProgress progress,
			CancellationToken cancellationToken,
			ISession session,
			IBuildTaskCollectionManager buildTaskCollectionManager,
			IFeatureCollectionManager featureCollectionManager,
			IUserTariffQueryCollectionManager userTariffQueryCollectionManager,
			IUserTariffFeatureQueryCollectionManager userTariffFeatureQueryCollectionManager,
			ITempService tempService,
			IBuildTaskActionService buildTaskActionService,
			IFileLinkService fileLinkService,
			IUserBuildTaskQueryCollectionManager userBuildTaskQueryCollectionManager,
			IWindowsService windowsService,
			ISettingsService settingsService,
			ICustomCodeService customCodeService,
			SolveLix.CodeCruiser.Export.Data.Services.ExportTemplatePackOptions templatePackOptions,
			ITestDataAiFiller? testDataAiFiller = null)
		{
			this._solution = solution;
			this._solutionExportSettings = solutionExportSettings;
			this._remoteExportSettings = remoteExportSettings;
			this._remoteExportSolutionSettings = remoteExportSolutionSettings;
			this.Trace = trace;
			this._progress = progress;
			this._cancellationToken = cancellationToken;
			this._userBuildTaskQueryCollectionManager = userBuildTaskQueryCollectionManager;
			this._windowsService = windowsService;
			this._settingsService = settingsService;
			this._customCodeService = customCodeService;
			// A null options argument is replaced by a default instance, so RunEfMigration never
			// receives null.
			this._templatePackOptions = templatePackOptions ?? new SolveLix.CodeCruiser.Export.Data.Services.ExportTemplatePackOptions();
			this._testDataAiFiller = testDataAiFiller;
			this.Session = session;
			this.BuildTaskCollectionManager = buildTaskCollectionManager;
			this.FeatureCollectionManager = featureCollectionManager;
			this.UserTariffQueryCollectionManager = userTariffQueryCollectionManager;
			this.UserTariffFeatureQueryCollectionManager = userTariffFeatureQueryCollectionManager;
			this.TempService = tempService;
			this.BuildTaskActionService = buildTaskActionService;
			this.FileLinkService = fileLinkService;
			// Must stay after TempService is assigned, because PackageYamlProject calls it. Any
			// failure here, such as a missing ".project" folder, escapes the constructor.
			_projectArchivePath = PackageYamlProject(solution);
		}

		private ITrace Trace { get; }
		private ISession Session { get; }
		private IBuildTaskCollectionManager BuildTaskCollectionManager { get; }
		private IFeatureCollectionManager FeatureCollectionManager { get; }
		private IUserTariffQueryCollectionManager UserTariffQueryCollectionManager { get; }
		private IUserTariffFeatureQueryCollectionManager UserTariffFeatureQueryCollectionManager { get; }
		private ITempService TempService { get; }
		private IBuildTaskActionService BuildTaskActionService { get; }
		private IFileLinkService FileLinkService { get; }

		private string PackageYamlProject(SolveLix.CodeCruiser.Data.Solution solution)
		{
			// Saves first so the archive contains the current in-memory state of the project.
			solution.Save();

			string root = ResolveSolutionRoot(solution.SolutionPath ?? string.Empty);
			string projectFolder = Path.Combine(root, ".project");
			if (!Directory.Exists(projectFolder))
			{
				throw new DirectoryNotFoundException("YAML project folder was not found at '" + projectFolder + "'.");
			}

			string archivePath = TempService.GetTempFileName(Path.GetFileNameWithoutExtension(solution.SolutionPath), ".cc-project.zip");
			// The last argument includes the base directory, so the archive entries sit under a
			// ".project/" folder rather than at the archive root.
			ZipFile.CreateFromDirectory(projectFolder, archivePath, CompressionLevel.Fastest, true);
			return archivePath;
		}

		/// <summary>
		/// Accepts either the solution folder or the ".project" folder itself. For example
		/// "C:\work\App\.project" resolves to "C:\work\App", and "C:\work\App" is returned
		/// unchanged.
		/// </summary>
		private static string ResolveSolutionRoot(string solutionPath)
		{
			if (string.IsNullOrWhiteSpace(solutionPath))
			{
				throw new InvalidOperationException("Solution path is not set.");
			}

			string full = Path.GetFullPath(solutionPath);
			if (string.Equals(Path.GetFileName(full), ".project", StringComparison.OrdinalIgnoreCase))
			{
				return Directory.GetParent(full)?.FullName ?? full;
			}

			if (Directory.Exists(Path.Combine(full, ".project")))
			{
				return full;
			}

			return full;
		}

		/// <summary>
		/// Produces camelCase property names and writes enum values as their names rather than as
		/// numbers.
		/// </summary>
		private static string SerializeExportSettings(SolutionExportSettings settings)
		{
			JsonSerializerOptions options = new JsonSerializerOptions
			{
				PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
				Converters = { new JsonStringEnumConverter() }
			};
			return JsonSerializer.Serialize(settings, options);
		}

		/// <summary>
		/// Returns null whenever any step throws or is cancelled. The exception is written to the
		/// trace instead of being rethrown to the caller.
		/// </summary>
		public IExportResult Perform()
		{
			DateTime time = DateTime.Now;
			IExportResult result = null;

			try
			{
				// When auto-increment is on, the module's revision number is raised now. Disposal
				// restores the old version unless Inrement was reached after a successful
				// download. A null updateVersion is allowed in the using statement and simply
				// disposes nothing.
				VersionUpdate updateVersion = this._settingsService.GetSettingsData<SettingsMetadata>().AutoincrementProjectVersion ? new VersionUpdate(this._solution.Module) : null;
				using (updateVersion)
				{
					InitializeProgress();
					Login();
					// CreateBuildTask must come before ValidateTariff, which validates a copy of
					// _buildTask, and before UploadBuildTask, which saves it.
					CreateBuildTask();
					ValidateTariff();
					UploadBuildTask();
					WaitForBuildTaskCompletion();
					// Re-reads the task once more so the success check below sees the final server
					// state.
					RefreshBuildTask();
					EnsureBuildTaskCompletedSuccessfully();
					CreateSolution();
					if (!this._remoteExportSolutionSettings.Preview)
					{
						RunEfMigration();
					}
					AttachExportLog();
					updateVersion?.Inrement();
					// The preview expiry is set three hours from now on the client side.
					result = this._userBuildTask.Preview
						? RemoteExportResult.CreateForPreview(new Uri(this._userBuildTask.PreviewURL), DateTime.Now.AddHours(3))
						: RemoteExportResult.CreateForBuild();
					PostProcess();
				}
			}
			catch (OperationCanceledException operationCanceledException)
			{
				this.Trace.WriteLine(" cancelled");
				this.Trace.WriteLine(null);
				this.Trace.WriteLine(operationCanceledException.Message);
			}
			catch (AggregateException exceptions)
			{
				this.Trace.WriteLine(" failed");
				this.Trace.WriteLine(null);
				foreach (Exception exception in exceptions.InnerExceptions)
				{
					for (Exception i = exception; i != null; i = i.InnerException)
					{
						this.Trace.WriteLine("Error: " + i.Message.Trim());
					}
				}
			}
			catch (Exception exception)
			{
				this.Trace.WriteLine(" failed");
				this.Trace.WriteLine(null);
				for (Exception i = exception; i != null; i = i.InnerException)
				{
					this.Trace.WriteLine("Error: " + i.Message.Trim());
				}
			}
			finally
			{
				// _userBuildTask is still null if the failure happened before upload, so the null
				// check keeps this block from throwing.
				if (this._userBuildTask?.Preview ?? false)
				{
					// The preview URL and the module's admin login details are printed only when
					// the task did not end in a failed status.
					if (!IsFailedStatus(this._userBuildTask))
					{
						this.Trace.WriteLine("Preview URL: " + this._userBuildTask.PreviewURL);
						this.Trace.WriteLine("Login using user name '" + this._solution.Module.AdminLogin + "' and password '" + this._solution.Module.AdminPassword + "'");
					}
				}
				this.Trace.WriteLine(null);
				this.Trace.WriteLine(string.Format("Completed in {0:g}", DateTime.Now - time));
				this._progress.Update("Finished");
				this._progress.Finish();
			}

			return result;
		}

		/// <summary>
		/// Sizes the progress bar and the server-side share of it. For example, with RunSolution
		/// and ExportWebAngularClient on and no preview, the bar gets 10+1+1=12 steps and
		/// _buildTaskSteps becomes 7+1+1=9. A preview without RunSolution gives 10+1+3=14 steps and
		/// 11 build steps.
		/// </summary>
		private void InitializeProgress()
		{
			int progressStepsCount = 10;
			if (this._solutionExportSettings.RunSolution || this._remoteExportSolutionSettings.Preview)
			{
				progressStepsCount++;
				this._buildTaskSteps++;
			}
			if ((this._solutionExportSettings.ExportWebAngularClient || this._remoteExportSolutionSettings.Preview) && this._solutionExportSettings.RunSolution)
			{
				progressStepsCount++;
				this._buildTaskSteps++;
			}
			if (this._solutionExportSettings.ExportWindowsHybridClient && this._solutionExportSettings.RunSolution)
			{
				progressStepsCount++;
				this._buildTaskSteps++;
			}
			if (this._solutionExportSettings.ExportLinuxHybridClient && this._solutionExportSettings.RunSolution)
			{
				progressStepsCount++;
				this._buildTaskSteps++;
			}
			if (this._solutionExportSettings.ExportAndroidHybridClient && this._solutionExportSettings.RunSolution)
			{
				progressStepsCount++;
				this._buildTaskSteps++;
			}
			if (this._remoteExportSolutionSettings.Preview)
			{
				progressStepsCount += 3;
				this._buildTaskSteps += 3;
			}
			this._progress.Start(progressStepsCount);
		}

		private void Login()
		{
			this.Trace.Write("Logging in...");
			this._progress.Update("Logging in");
			this._cancellationToken.ThrowIfCancellationRequested();
			string msg;
			// A failed authentication throws with the service's message, which Perform then logs
			// as an error.
			if (!Session.Authenticate(_remoteExportSettings.Login, _remoteExportSettings.Password, out msg))
			{
				throw new Exception(msg);
			}
			TraceDone();
			this._progress.Update(++this._progressStep);
		}

		private void ValidateTariff()
		{
			this.Trace.Write("Validating tariff...");
			this._progress.Update("Validating tariff");
			this._cancellationToken.ThrowIfCancellationRequested();
			// Validation is sent a separate BuildTask whose file links carry only name, length and
			// date, so nothing is uploaded at this stage.
			var validatedTask = CreateBuildTaskForTariffValidation(this._buildTask);
			var result = this.BuildTaskActionService.ValidateBuildTask(validatedTask);
			if (result.Type != ActionResultType.Success)
			{
				// Falls back to a fixed message when the server gives none, and appends Details on
				// a new line when present.
				string message = string.IsNullOrWhiteSpace(result.Message)
					? "Tariff validation failed."
					: result.Message;
				if (!string.IsNullOrWhiteSpace(result.Details))
				{
					message += Environment.NewLine + result.Details;
				}
				throw new Exception(message);
			}
			// A successful result can still list restricted features. Any entry aborts the export
			// with one inner exception per feature.
			var restrictedFeatures = result.Data ?? Array.Empty<UserTariffFeatureQuery>();
			if (restrictedFeatures.Any())
			{
				throw new AggregateException(
					restrictedFeatures
						.Select(r => r.Tariff_TariffFeatures_Feature_Name + ": " + r.Message)
						.ToArray()
						.Select(m => new Exception(m)));
			}
			TraceDone();
			this._progress.Update(++this._progressStep);
		}

		/// <summary>
		/// Copies every scalar field of the task, but replaces both file links with versions that
		/// have no File attached.
		/// </summary>
		private static BuildTask CreateBuildTaskForTariffValidation(BuildTask buildTask)
		{
			return new BuildTask
			{
				CreateDate = buildTask.CreateDate,
				ProjectFileId = CreateMetadataOnlyFileLink(buildTask.ProjectFileId),
				CustomCodeFileId = CreateMetadataOnlyFileLink(buildTask.CustomCodeFileId),
				ServerBuildOptionId = buildTask.ServerBuildOptionId,
				WebBuildOptionId = buildTask.WebBuildOptionId,
				WinBuildOptionId = buildTask.WinBuildOptionId,
				WinHybridBuildOptionId = buildTask.WinHybridBuildOptionId,
				LinuxHybridBuildOptionId = buildTask.LinuxHybridBuildOptionId,
				AndroidHybridBuildOptionId = buildTask.AndroidHybridBuildOptionId,
				Preview = buildTask.Preview,
				BuildTaskStageId = buildTask.BuildTaskStageId,
				BuildTaskStatusId = buildTask.BuildTaskStatusId,
				CRUDTests = buildTask.CRUDTests,
				UserId = buildTask.UserId,
				UserTariffId = buildTask.UserTariffId,
				BuildSource = buildTask.BuildSource,
				BuildPipelineMode = buildTask.BuildPipelineMode,
				ExportSettingsJson = buildTask.ExportSettingsJson
			};
		}

		private static BusinessFramework.Client.Contracts.Files.FileLink CreateMetadataOnlyFileLink(BusinessFramework.Client.Contracts.Files.FileLink fileLink)
		{
			// A null link stays null; this is the normal case for the custom code link in preview
			// mode.
			if (fileLink == null)
			{
				return null;
			}
			return new BusinessFramework.Client.Contracts.Files.FileLink
			{
				CreateDate = fileLink.CreateDate,
				FileName = fileLink.FileName,
				Length = fileLink.Length,
				Status = BusinessFramework.Client.Contracts.Files.FileLinkStatus.Created
			};
		}

		/// <summary>
		/// Chooses build option ids per client type and assembles the BuildTask held in _buildTask;
		/// nothing is sent to the server here. In preview the server uses NoneOption, the web
		/// client StandardOption, and each other client StandardOption only when its export flag is
		/// set.
		/// </summary>
		private void CreateBuildTask()
		{
			const int NoneOption = 1;
			const int StandardOption = 4;

			int GetPreviewBuildOptionId(bool export) => export ? StandardOption : NoneOption;
			int GetExportBuildOptionId(bool export) => NoneOption;

			// Must run before ExportSettingsJson is built below, because that JSON carries the
			// composed seed script.
			EnsureThematicTestDataScript();

			int serverBuildOptionId;
			int webBuildOptionId;
			int winBuildOptionId;
			int winHybridBuildOptionId;
			int linuxHybridBuildOptionId;
			int androidHybridBuildOptionId;

			if (this._remoteExportSolutionSettings.Preview)
			{
				serverBuildOptionId = NoneOption;
				webBuildOptionId = StandardOption;
				winBuildOptionId = GetPreviewBuildOptionId(this._solutionExportSettings.ExportWindowsClient);
				winHybridBuildOptionId = GetPreviewBuildOptionId(this._solutionExportSettings.ExportWindowsHybridClient);
				linuxHybridBuildOptionId = GetPreviewBuildOptionId(this._solutionExportSettings.ExportLinuxHybridClient);
				androidHybridBuildOptionId = GetPreviewBuildOptionId(this._solutionExportSettings.ExportAndroidHybridClient);
			}
			else
			{
				serverBuildOptionId = GetExportBuildOptionId(true);
				webBuildOptionId = GetExportBuildOptionId(this._solutionExportSettings.ExportWebAngularClient);
				winBuildOptionId = GetExportBuildOptionId(this._solutionExportSettings.ExportWindowsClient);
				winHybridBuildOptionId = GetExportBuildOptionId(this._solutionExportSettings.ExportWindowsHybridClient && this._solutionExportSettings.ExportWebAngularClient);
				linuxHybridBuildOptionId = GetExportBuildOptionId(this._solutionExportSettings.ExportLinuxHybridClient && this._solutionExportSettings.ExportWebAngularClient);
				androidHybridBuildOptionId = GetExportBuildOptionId(this._solutionExportSettings.ExportAndroidHybridClient && this._solutionExportSettings.ExportWebAngularClient);
			}

			// Throws when the user has no active tariff, before any upload happens.
			var (userId, userTariffId) = ResolveActiveUserTariff();

			this._buildTask = new BuildTask
			{
				CreateDate = DateTimeOffset.UtcNow,
				ProjectFileId = GetProjectFileId(),
				CustomCodeFileId = GetCustomCodeFileId(),
				ServerBuildOptionId = serverBuildOptionId,
				WebBuildOptionId = webBuildOptionId,
				WinBuildOptionId = winBuildOptionId,
				WinHybridBuildOptionId = winHybridBuildOptionId,
				LinuxHybridBuildOptionId = linuxHybridBuildOptionId,
				AndroidHybridBuildOptionId = androidHybridBuildOptionId,
				Preview = this._remoteExportSolutionSettings.Preview,
				BuildTaskStageId = (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStageType.QueuedForProcessing,
				BuildTaskStatusId = (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStatusType.ReadyForProcessing,
				CRUDTests = this._solutionExportSettings.ExportCRUDTests,
				UserId = userId,
				UserTariffId = userTariffId,
				BuildSource = "Desktop",
				BuildPipelineMode = "ExportOnly",
				ExportSettingsJson = SerializeExportSettings(CreateUploadExportSettings()),
			};
		}

		private void EnsureThematicTestDataScript()
		{
			// Returns early when seeding is off or the script was already composed on an earlier
			// call.
			if (!this._solutionExportSettings.SeedTestData || !string.IsNullOrWhiteSpace(this._seedTestDataScript))
			{
				return;
			}

			SolveLix.CodeCruiser.Data.Module module = this._solution.Module;
			this._seedTestDataScript = SolveLix.CodeCruiser.Export.Services.Export.TestDataSeedComposer.Compose(
				module.DataObjects,
				new TestDataSqlGeneratorOptions
				{
					Enabled = true,
					Platform = ResolveSqlPlatform(module),
					ApplicationName = module.Name,
					ApplicationDisplayName = module.ApplicationName,
					ApplicationDescription = module.Description,
					Culture = this._solution.Settings.DefaultCulture
				},
				this._testDataAiFiller,
				message =>
				{
					this._progress.Update(message);
					this.Trace.WriteLine(message);
				},
				this._cancellationToken);
		}

		private SolutionExportSettings CreateUploadExportSettings()
		{
			// The seed script is set on the object returned by Clone, not on the settings field
			// itself.
			SolutionExportSettings settings = this._solutionExportSettings.Clone();
			if (!string.IsNullOrWhiteSpace(this._seedTestDataScript))
			{
				settings.SeedTestDataScript = this._seedTestDataScript;
			}
			return settings;
		}

		/// <summary>
		/// Matches by case-insensitive substring in the order PostgreSQL, MySQL, Oracle. A name
		/// such as "PostgreSQL 15" gives PostgreSQL, while an empty or unrecognised name falls back
		/// to MSSQL.
		/// </summary>
		private static SQLPlatformTypes ResolveSqlPlatform(SolveLix.CodeCruiser.Data.Module module)
		{
			string name = module?.DefaultConnection?.Settings?.Platform?.Name ?? string.Empty;
			if (name.IndexOf("postgres", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return SQLPlatformTypes.PostgreSQL;
			}
			if (name.IndexOf("mysql", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return SQLPlatformTypes.MySql;
			}
			if (name.IndexOf("oracle", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return SQLPlatformTypes.Oracle;
			}

			return SQLPlatformTypes.MSSQL;
		}

		private (int UserId, int UserTariffId) ResolveActiveUserTariff()
		{
			// Picks the active tariff with the latest DueDate when several are active.
			UserTariffQuery? activeTariff = UserTariffQueryCollectionManager
				.GetAllObjects()
				.Where(ut => ut.IsActive)
				.OrderByDescending(ut => ut.DueDate)
				.FirstOrDefault();
			if (activeTariff == null)
			{
				throw new Exception("No active user tariff found. Cannot start remote export.");
			}

			return (activeTariff.UserId, activeTariff.Id);
		}

		private void UploadBuildTask()
		{
			this.Trace.Write("Uploading configuration... ");
			this._progress.Update("Uploading configuration");
			this._cancellationToken.ThrowIfCancellationRequested();
			// GetCustomCodeFileId creates this link with status Created; it is switched to Stored
			// just before the save.
			if (this._buildTask.CustomCodeFileId != null)
			{
				this._buildTask.CustomCodeFileId.Status = FileLinkStatus.Stored;
			}
			// The saved object returned by the service replaces the local one, and its key is used
			// for all later status queries. A null result means the save was rejected.
			this._buildTask = this.BuildTaskCollectionManager.SaveObject(this._buildTask);
			if (this._buildTask == null)
			{
				throw new Exception(
					"Failed to upload configuration. Check the error dialog for details (validation, tariff, or S3 storage).");
			}
			// The query view supplies the status and stage names, the preview URL and the
			// generated file link that later steps read.
			this._userBuildTask = this._userBuildTaskQueryCollectionManager.GetObjectByKey(this._buildTask.GetKey());
			if (this._userBuildTask == null)
			{
				throw new Exception("Failed to build task information");
			}
			TraceDone();
			this._progress.Update(++this._progressStep);
		}

		/// <summary>
		/// Describes the ".project" archive made in the constructor, with the local file attached
		/// for upload.
		/// </summary>
		private FileLink GetProjectFileId()
		{
			FileInfo fileInfo = new FileInfo(_projectArchivePath);
			FileLink fileLink = new FileLink();
			fileLink.CreateDate = fileInfo.CreationTimeUtc;
			fileLink.File = fileInfo;
			fileLink.FileName = Path.GetFileName(_projectArchivePath);
			fileLink.Length = fileInfo.Length;
			fileLink.Status = FileLinkStatus.Stored;
			return fileLink;
		}

		private FileLink GetCustomCodeFileId()
		{
			// Preview builds never send custom code.
			if (this._remoteExportSolutionSettings.Preview)
			{
				return null;
			}

			string customPackPath = TryPrepareSourcesCustomizationPack();
			if (string.IsNullOrEmpty(customPackPath) || !Directory.Exists(customPackPath))
			{
				return null;
			}

			// The temporary zip gets the solution's file name with a ".zip" extension, independent
			// of the temp file name.
			string customCodeFilePath = TempService.GetTempFileName("CustomCode", "zip");
			ZipFile.CreateFromDirectory(customPackPath, customCodeFilePath);
			FileInfo fileInfo = new FileInfo(customCodeFilePath);
			FileLink fileLink = new FileLink();
			fileLink.CreateDate = fileInfo.CreationTime;
			fileLink.File = fileInfo;
			fileLink.FileName = Path.GetFileNameWithoutExtension(this._solution.SolutionPath) + ".zip";
			fileLink.Length = fileInfo.Length;
			fileLink.Status = FileLinkStatus.Created;
			return fileLink;
		}

		/// <summary>
		/// Extracts the Sources customizations of the previous export into a temporary folder
		/// so it can be zipped and uploaded alongside the build task.
		/// Returns null when there is nothing to upload.
		/// </summary>
		private string TryPrepareSourcesCustomizationPack()
		{
			// Both roots depend on how the solution is stored; see the two methods below.
			string sourcesRoot = GetPreviousExportSourcesRoot();
			string originRoot = GetPreviousExportOriginRoot();
			if (!_customCodeService.CanBeExported(sourcesRoot, originRoot))
			{
				return null;
			}

			// A fresh GUID-named folder under the system temp path keeps repeated exports from
			// mixing their extracted files.
			string extractionRoot = Path.Combine(Path.GetTempPath(), "CodeCruiserSourcesCustom_" + Guid.NewGuid().ToString("N"));
			Trace.WriteLine("Extracting Sources customizations from '" + sourcesRoot + "'...");
			_customCodeService.Export(Trace, sourcesRoot, originRoot, extractionRoot);
			// Change-tracker files alone do not count, so a folder holding only "*.cc-base.*" or
			// "*.cc-origin.*" files is treated as empty.
			if (!Directory.Exists(extractionRoot) || !Directory.EnumerateFiles(extractionRoot, "*", SearchOption.AllDirectories).Any(file => !IsChangeTrackerFile(file)))
			{
				Trace.WriteLine("No Sources customizations to upload.");
				return null;
			}

			return extractionRoot;
		}

		/// <summary>
		/// Json-serialized solutions keep previous sources under "&lt;solution&gt;\src". Other
		/// solutions use the configured export path.
		/// </summary>
		private string GetPreviousExportSourcesRoot()
		{
			if (this._solution.SerializationType == SolveLix.CodeCruiser.Data.Contracts.Solution.SerializationType.Json)
			{
				return Path.Combine(this._solution.SolutionPath, "src");
			}
			return this._solutionExportSettings.ExportPath;
		}

		/// <summary>
		/// Uses "&lt;solution&gt;\.origin" for Json solutions; otherwise an explicit OriginPath, or
		/// "&lt;export&gt;\.origin" when none is set.
		/// </summary>
		private string GetPreviousExportOriginRoot()
		{
			if (this._solution.SerializationType == SolveLix.CodeCruiser.Data.Contracts.Solution.SerializationType.Json)
			{
				return Path.Combine(this._solution.SolutionPath, ".origin");
			}
			if (!string.IsNullOrEmpty(this._solutionExportSettings.OriginPath))
			{
				return this._solutionExportSettings.OriginPath;
			}
			return Path.Combine(this._solutionExportSettings.ExportPath ?? string.Empty, ".origin");
		}

		/// <summary>
		/// Checks the extension before the last one. For example, "Foo.cc-base.cs" gives
		/// "Foo.cc-base", whose extension ".cc-base" matches; "Foo.cs" gives "Foo" with no
		/// extension, which does not match.
		/// </summary>
		private static bool IsChangeTrackerFile(string filePath)
		{
			string middleExtension = Path.GetExtension(Path.GetFileNameWithoutExtension(filePath));
			return string.Equals(middleExtension, ".cc-base", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(middleExtension, ".cc-origin", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Polls every two seconds for up to thirty minutes. A cancelled status, or a task that can
		/// no longer be read, ends the wait as a cancellation.
		/// </summary>
		private void WaitForBuildTaskCompletion()
		{
			this.Trace.Write("Exporting solution...");
			this._progress.Update("Exporting solution");
			this._cancellationToken.ThrowIfCancellationRequested();
			TimeSpan pollInterval = TimeSpan.FromSeconds(2);
			DateTime waitingSince = DateTime.UtcNow;
			TimeSpan maxWaitTime = TimeSpan.FromMinutes(30);

			while (true)
			{
				RefreshBuildTask();
				if (this._buildTask == null || this._userBuildTask == null || IsCanceledStatus(this._userBuildTask))
				{
					throw new OperationCanceledException();
				}

				if (IsSuccessStatus(this._userBuildTask))
				{
					CompleteExportingSolutionStep();
					break;
				}

				// A failed status is confirmed by a second read one interval later. Only a status
				// that is still failed and not also in progress stops the loop; otherwise polling
				// continues.
				if (IsFailedStatus(this._userBuildTask))
				{
					// Wait and re-read the status before treating the task as failed.
					Thread.Sleep(pollInterval);
					RefreshBuildTask();
					if (IsSuccessStatus(this._userBuildTask))
					{
						CompleteExportingSolutionStep();
						break;
					}

					if (IsFailedStatus(this._userBuildTask) && !IsInProgressStatus(this._userBuildTask))
					{
						this.Trace.WriteLine(" failed");
						// The remaining build steps are consumed so the bar stays consistent.
						// EnsureBuildTaskCompletedSuccessfully then raises the failure.
						this._progressStep += this._buildTaskSteps;
						this._progress.Update(this._progressStep);
						break;
					}
				}

				// Checked only after the status tests, so a task that finishes late is still
				// accepted.
				if (DateTime.UtcNow - waitingSince > maxWaitTime)
				{
					throw new TimeoutException("Remote export timed out while waiting for BuilderWorker.");
				}

				this._cancellationToken.ThrowIfCancellationRequested();
				Thread.Sleep(pollInterval);
			}
		}

		private void CompleteExportingSolutionStep()
		{
			// Adds only the steps not already spent by stage changes. For example, with 9 reserved
			// steps and 3 observed stage changes, 6 are added here.
			this._progressStep += this._buildTaskSteps;
			this._progress.Update(this._progressStep);
			TraceDone();
		}

		/// <summary>
		/// Runs after the final refresh. Failure, any non-success status and a missing generated
		/// file each stop the export with their own message.
		/// </summary>
		private void EnsureBuildTaskCompletedSuccessfully()
		{
			if (IsFailedStatus(this._userBuildTask))
			{
				throw new Exception(FormatBuildTaskFailureMessage());
			}

			if (!IsSuccessStatus(this._userBuildTask))
			{
				throw new Exception(FormatIncompleteBuildTaskMessage());
			}

			if (this._userBuildTask.GeneratedFileId == null)
			{
				throw new Exception("Export completed but generated solution file is missing");
			}
		}

		private string FormatBuildTaskFailureMessage()
		{
			// A missing status or stage name is shown as "#" followed by its numeric id.
			string statusName = this._userBuildTask?.BuildTaskStatus_Name
				?? $"#{this._userBuildTask?.BuildTaskStatusId}";
			string stageName = this._userBuildTask?.BuildTaskStage_Name
				?? $"#{this._userBuildTask?.BuildTaskStageId}";
			return "Export failed on server at stage '" + stageName + "' (status: " + statusName + "). " +
				"See BuilderWorker log for details.";
		}

		private string FormatIncompleteBuildTaskMessage()
		{
			string statusName = this._userBuildTask?.BuildTaskStatus_Name
				?? $"#{this._userBuildTask?.BuildTaskStatusId}";
			string stageName = this._userBuildTask?.BuildTaskStage_Name
				?? $"#{this._userBuildTask?.BuildTaskStageId}";
			return "Export did not complete successfully (status: " + statusName + ", stage: " + stageName + ").";
		}

		private void CreateSolution()
		{
			this.Trace.Write("Downloading solution...");
			this._progress.Update("Downloading solution");
			this._cancellationToken.ThrowIfCancellationRequested();
			// The generated file link comes from the refreshed _userBuildTask. A false return
			// stops the export.
			if (!this.FileLinkService.Download(this._userBuildTask.GeneratedFileId))
			{
				throw new Exception("Failed to download solution");
			}
			while (!ExtractSolution()) ;

			PromoteYamlWorkspaceOriginSnapshot();

			TraceDone();
			this._progress.Update(++this._progressStep);
		}

		private void RunEfMigration()
		{
			this.Trace.Write("Applying EF migration...");
			this._progress.Update("Applying EF migration");
			this._cancellationToken.ThrowIfCancellationRequested();
			try
			{
				// The provisioner result is disposed as soon as the migration returns or throws.
				using (SolveLix.CodeCruiser.Export.Data.Services.ExportTemplatePackProvisioner.TryAcquireForEfMigration(_templatePackOptions, _cancellationToken))
				{
					ExportEfMigrationRunner.RunAddMigrationFromExportRoot(
						this._solutionExportSettings.ExportPath,
						this._solution.Module.SolutionFileName,
						this._solution.Module.NamespacePrefix,
						includeDesigner: false);
				}
			}
			catch (Exception exception)
			{
				this.Trace.WriteLine(null);
				this.Trace.WriteLine("EF migration failed:");
				this.Trace.WriteLine(exception.Message);
				throw;
			}

			TraceDone();
			this._progress.Update(++this._progressStep);
		}

		private bool ExtractSolution()
		{
			try
			{
				// If the export path is an existing file rather than a folder, the file is deleted
				// so the folder can be created.
				if (System.IO.File.Exists(SolveLix.Common.LongPath.ToUnicodePath(this._solutionExportSettings.ExportPath)) && !System.IO.Directory.Exists(SolveLix.Common.LongPath.ToUnicodePath(this._solutionExportSettings.ExportPath)))
				{
					SolveLix.Common.LongPath.DeleteFile(this._solutionExportSettings.ExportPath);
				}
				ExtractSolutionArchive(
					this._userBuildTask.GeneratedFileId.File.FullName,
					this._solutionExportSettings.ExportPath);
				return true;
			}
			catch (Exception e)
			{
				// Without a windows service nobody can be asked, so the error propagates. With
				// one, a confirmed retry returns false to the loop in CreateSolution, and a
				// refusal rethrows.
				if (this._windowsService == null)
				{
					throw;
				}
				bool result = this._windowsService.ShowConfirm(e.Message + Environment.NewLine + Environment.NewLine + "Would you like to retry operation?", "Failed to extract custom code");
				if (result == true)
				{
					return false;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Copies the server-produced log into the trace line by line. A missing or unreadable log
		/// is reported in the trace but never fails the export.
		/// </summary>
		private void AttachExportLog()
		{
			try
			{
				this.Trace.WriteLine(null);
				this.Trace.WriteLine("Export log:");
				this.Trace.WriteLine(null);
				string? traceFilePath = ResolveExportLogFilePath(this._solutionExportSettings.ExportPath);
				if (traceFilePath == null)
				{
					this.Trace.WriteLine(
						"Error: Export log file was not found under '" + this._solutionExportSettings.ExportPath +
						"'. Checked: trace.out.txt, Export.log, export.log.");
					return;
				}
				using (StreamReader reader = File.OpenText(LongPath.FromUnicodePath(traceFilePath)))
				{
					while (true)
					{
						string? line = reader.ReadLine();
						if (line == null)
						{
							break;
						}
						this.Trace.WriteLine(line);
					}
				}
			}
			catch (Exception e)
			{
				this.Trace.WriteLine("Error: Unable to access export log file (" + e.Message + ")");
			}
			finally
			{
				this.Trace.WriteLine(null);
			}
		}

		private static string? ResolveExportLogFilePath(string? exportRootPath)
		{
			if (string.IsNullOrWhiteSpace(exportRootPath))
			{
				return null;
			}

			string root = LongPath.FromUnicodePath(exportRootPath);
			// The names are tried in this order and the first existing file wins.
			string[] candidateFileNames = new[] { "trace.out.txt", "Export.log", "export.log" };
			foreach (string fileName in candidateFileNames)
			{
				string candidatePath = Path.Combine(root, fileName);
				if (File.Exists(LongPath.FromUnicodePath(candidatePath)))
				{
					return candidatePath;
				}
			}

			return null;
		}

		private void PostProcess()
		{
			if (this._remoteExportSolutionSettings.Preview)
			{
				return;
			}

			// Preview builds have returned above, so only local exports get launched or opened.
			string exportRoot = LongPath.FromUnicodePath(this._solutionExportSettings.ExportPath ?? string.Empty);
			bool startedApp = false;
			if (this._solutionExportSettings.RunSolution)
			{
				startedApp = ExportedSolutionLauncher.TryStart(exportRoot, this.Trace);
			}

			string sourcesSolution = Path.Combine(exportRoot, "Sources", this._solution.Module.Name + ".sln");
			if (this._solutionExportSettings.OpenSolution && File.Exists(sourcesSolution))
			{
				BusinessFramework.Contracts.Utils.IO.PathHelper.OpenFile(sourcesSolution);
				startedApp = true;
			}

			// The export folder is opened only when neither launching the app nor opening the
			// solution happened.
			if (startedApp)
			{
				return;
			}

			if (Directory.Exists(exportRoot))
			{
				PathHelper.OpenFileFolder(exportRoot);
			}
		}

		private void TraceDone()
		{
			this.Trace.WriteLine(" done");
		}

		/// <summary>
		/// Reads the current task state. When a non-terminal task reaches a new stage, it spends
		/// one reserved build step and shows the stage name on the progress display.
		/// </summary>
		private void RefreshBuildTask()
		{
			this._userBuildTask = this._userBuildTaskQueryCollectionManager.GetReadOnlyObjectByKey(this._buildTask.GetKey());
			// Terminal statuses return before the stage comparison, so the final stage of a
			// finished task never spends a step.
			if (IsCanceledStatus(this._userBuildTask) || IsSuccessStatus(this._userBuildTask) || IsFailedStatus(this._userBuildTask))
			{
				return;
			}
			if (this._userBuildTask.BuildTaskStageId == this._previousBuildTaskStageId)
			{
				return;
			}
			this._previousBuildTaskStageId = this._userBuildTask.BuildTaskStageId;
			this._progress.Update(++this._progressStep);
			this._buildTaskSteps--;
			this._progress.Update(this._userBuildTask.BuildTaskStage_Name);
		}

		/// <summary>
		/// Matches either the status name or the numeric status id.
		/// </summary>
		private static bool IsSuccessStatus(UserBuildTaskQuery? task)
		{
			return MatchesStatus(task, "Success", "Ready", "Completed", "Complete") ||
				(task?.BuildTaskStatusId == (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStatusType.Ready);
		}

		private static bool IsFailedStatus(UserBuildTaskQuery? task)
		{
			return MatchesStatus(task, "Failed", "Crashed") ||
				(task?.BuildTaskStatusId == (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStatusType.Crashed);
		}

		/// <summary>
		/// Used only to confirm a failure: a task reporting both a failed and an in-progress status
		/// is still waited on.
		/// </summary>
		private static bool IsInProgressStatus(UserBuildTaskQuery? task)
		{
			return MatchesStatus(task, "Waiting", "Pending", "Processing", "Running") ||
				task?.BuildTaskStatusId == (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStatusType.ReadyForProcessing ||
				task?.BuildTaskStatusId == (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStatusType.ReadyForSynchronization;
		}

		private static bool IsCanceledStatus(UserBuildTaskQuery? task)
		{
			return MatchesStatus(task, "Canceled") ||
				(task?.BuildTaskStatusId == (int)SolveLix.CodeCruiser.Service.Client.Contracts.Enumerations.BuildTaskStatusType.Canceled);
		}

		/// <summary>
		/// Compares names case-insensitively. A null task or blank name returns false, leaving the
		/// id comparisons in the callers to decide.
		/// </summary>
		private static bool MatchesStatus(UserBuildTaskQuery? task, params string[] names)
		{
			if (task is null || string.IsNullOrWhiteSpace(task.BuildTaskStatus_Name))
			{
				return false;
			}

			return names.Any(name => string.Equals(task.BuildTaskStatus_Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// For Json solutions, replaces the workspace's ".origin\Sources" with the one shipped in
		/// the export, so the next export compares custom code against the new baseline.
		/// </summary>
		private void PromoteYamlWorkspaceOriginSnapshot()
		{
			if (this._solution.SerializationType != SerializationType.Json || string.IsNullOrWhiteSpace(this._solution.SolutionPath))
			{
				return;
			}

			string sourceOrigin = Path.Combine(this._solutionExportSettings.ExportPath, ".origin");
			string destinationOrigin = Path.Combine(this._solution.SolutionPath, ".origin");
			string sourceSources = Path.Combine(sourceOrigin, "Sources");
			string destinationSources = Path.Combine(destinationOrigin, "Sources");
			if (!Directory.Exists(sourceSources))
			{
				return;
			}

			this.Trace.WriteLine("Copying origin snapshot to '" + destinationOrigin + "'...");
			PathHelper.DeleteDirectory(destinationSources, this._windowsService);
			PathHelper.CopyDirectory(sourceSources, destinationSources, true, true, false, null, true);
		}

		private class VersionUpdate : IDisposable
		{
			private readonly SolveLix.CodeCruiser.Data.Module _module;
			private Version _version;

			public VersionUpdate(SolveLix.CodeCruiser.Data.Module module)
			{
				this._module = module;
				this._version = this._module.DomainVersion;
				this._module.DomainVersion = new Version(this._version.Major, this._version.Minor, this._version.Build, this._version.Revision + 1);
			}

			public void Inrement()
			{
				this._version = this._module.DomainVersion;
			}

			public void Dispose()
			{
				this._module.DomainVersion = this._version;
			}
		}

		/// <summary>
		/// Unpacks the downloaded archive into the export path, keeping every entry inside the
		/// destination.
		/// </summary>
		private static void ExtractSolutionArchive(string archivePath, string destinationPath)
		{
			string fullDestinationPath = Path.GetFullPath(destinationPath);
			Directory.CreateDirectory(LongPath.ToUnicodePath(fullDestinationPath));
			string trimmedDestinationPath = fullDestinationPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string destinationPrefix = trimmedDestinationPath + Path.DirectorySeparatorChar;

			using (ZipArchive archive = ZipFile.OpenRead(archivePath))
			{
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					if (string.IsNullOrEmpty(entry.FullName))
					{
						continue;
					}

					string target = Path.GetFullPath(Path.Combine(fullDestinationPath, entry.FullName));
					// Rejects entries that resolve outside the destination. For example, with
					// destination "C:\out", the entry "../x.txt" resolves to "C:\x.txt", which
					// lacks the "C:\out\" prefix, so the whole extraction stops.
					if (!target.StartsWith(destinationPrefix, StringComparison.OrdinalIgnoreCase)
						&& !string.Equals(target.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), trimmedDestinationPath, StringComparison.OrdinalIgnoreCase))
					{
						throw new InvalidOperationException("Generated solution archive contains an invalid entry path.");
					}

					// Git metadata entries are not extracted.
					var normalizedEntry = entry.FullName.Replace('\\', '/').TrimStart('/');
					if (normalizedEntry.Equals(".git", StringComparison.OrdinalIgnoreCase)
						|| normalizedEntry.StartsWith(".git/", StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}

					// An empty Name means the entry is a directory, so only the folder is created.
					if (string.IsNullOrEmpty(entry.Name))
					{
						Directory.CreateDirectory(LongPath.ToUnicodePath(target));
						continue;
					}

					string targetDirectory = Path.GetDirectoryName(target);
					if (!string.IsNullOrWhiteSpace(targetDirectory))
					{
						Directory.CreateDirectory(LongPath.ToUnicodePath(targetDirectory));
					}

					LongPath.PrepareFileDestination(target);
					using (Stream entryStream = entry.Open())
					using (FileStream fileStream = new FileStream(LongPath.ToUnicodePath(target), FileMode.Create, FileAccess.Write, FileShare.None))
					{
						entryStream.CopyTo(fileStream);
					}
				}
			}
		}
	}
}
