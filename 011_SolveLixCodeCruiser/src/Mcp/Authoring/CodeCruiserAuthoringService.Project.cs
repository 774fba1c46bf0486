/*
 * Works out which project an MCP call acts on and carries out project-level operations on it. A
 * requested path is first made absolute, using the first allowed root for relative paths. It is
 * then matched against the project open in Desktop, then against the project held in
 * _standaloneSolution/_standalonePath, and only after that loaded from disk, which replaces the
 * held pair. Creating a project writes it as JSON, holds it, and asks Desktop to open it when the
 * solution context is the desktop service. Saving is refused while a review is pending. Validation
 * feeds the module and its artifacts to the validation service, and export runs through the export
 * module manager with the sign-in service.
 */
using System.IO;
using System.Text.Json;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Mcp.Tools;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts;
using SolveLix.Services.Contracts;
using SolveLix.ViewModels.Logging;
using SolveLix.ViewModels.Progress;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// The project side of the authoring service: which project a call works on (the one open in
/// Desktop, or one MCP loaded from disk itself), creating, saving, reloading, validating and
/// exporting it.
/// </summary>
internal sealed partial class CodeCruiserAuthoringService
{
    private readonly IViewModelSolutionServiceContext _solutionService;
    private readonly ISolutionManager _solutionManager;
    private readonly IDatabasePlatformSwitcher _databasePlatformSwitcher;
    private readonly IDomainGenerationService _domainGenerationService;
    private readonly IControlPropertiesService _controlPropertiesService;
    /// <summary>
    /// Holds the review session state: SaveProject refuses while it has a pending session, and
    /// ResolveProjectPath falls back to its session path.
    /// </summary>
    private readonly IMcpMutationReviewService _mutationReviewService;
    private readonly IProjectMutationGate _mutationGate;
    /// <summary>
    /// Supplies AllowedProjectRoots, whose first non-blank entry anchors relative project paths.
    /// </summary>
    private readonly McpOptions _options;
    private readonly IValidationService _validationService;
    private readonly IExportModuleManager _exportModuleManager;
    private readonly ISignInService _signInService;
    private readonly ILocalizationService _localizationService;

    /// <summary>
    /// The project MCP loaded or created itself, with its path; ReloadFromDisk and CreateProject
    /// always set the two together, and EnsureProjectLoaded reuses them when no path is asked for
    /// or the path matches.
    /// </summary>
    private Solution? _standaloneSolution;
    private string? _standalonePath;

    /// <summary>
    /// CommitMutation with dryRun (true unless given), confirmed and projectPath read from a
    /// tool's arguments.
    /// </summary>
    public object CommitMutation(string operation, JsonElement args, Action<Module> apply, Func<Module, object?> payload) =>
        CommitMutation(
            operation,
            McpJsonArguments.GetBool(args, "dryRun", defaultValue: true),
            McpJsonToolArguments.GetBool(args, "confirmed"),
            McpJsonToolArguments.GetString(args, "projectPath"),
            apply,
            payload);

    public CodeCruiserAuthoringService(
        IViewModelSolutionServiceContext solutionService,
        ISolutionManager solutionManager,
        IDatabasePlatformSwitcher databasePlatformSwitcher,
        IDomainGenerationService domainGenerationService,
        IControlPropertiesService controlPropertiesService,
        IMcpMutationReviewService mutationReviewService,
        IProjectMutationGate mutationGate,
        McpOptions options,
        IValidationService validationService,
        IExportModuleManager exportModuleManager,
        ISignInService signInService,
        ILocalizationService localizationService)
    {
        _solutionService = solutionService;
        _solutionManager = solutionManager;
        _databasePlatformSwitcher = databasePlatformSwitcher;
        _domainGenerationService = domainGenerationService;
        _controlPropertiesService = controlPropertiesService;
        _mutationReviewService = mutationReviewService;
        _mutationGate = mutationGate;
        _options = options;
        _validationService = validationService;
        _exportModuleManager = exportModuleManager;
        _signInService = signInService;
        _localizationService = localizationService;
    }

    public IDomainGenerationService DomainGenerationService => _domainGenerationService;

    /// <summary>
    /// The project open in Desktop when no path is given or the path is its own; otherwise the
    /// project MCP loaded from disk, loading it when the path names another one.
    /// </summary>
    public Solution EnsureProjectLoaded(string? projectPath)
    {
        // Resolved first, so the comparisons below see an absolute path; null means no path was
        // requested.
        var path = ResolveRequestedPath(projectPath);
        // The live Desktop project is checked before the held one, so it wins whenever both match.
        // Matching ignores case and trailing separators, so a live "C:\Work\Shop\" matches a
        // request for "c:\work\shop".
        if (_solutionService.HasSolution && _solutionService.Value is { } live && (path == null || IsSamePath(live.SolutionPath, path)))
        {
            return live;
        }

        // Returning the held object, rather than reading the disk again, keeps in-memory edits
        // between calls.
        if (_standaloneSolution != null && (path == null || IsSamePath(_standalonePath, path)))
        {
            return _standaloneSolution;
        }

        if (path == null)
        {
            throw new McpToolException("ProjectNotOpen", "No project is open. Open one in Desktop or pass projectPath.");
        }

        // A project may be a directory or a single file, so either kind of existing entry is
        // accepted here.
        if (!Directory.Exists(path) && !File.Exists(path))
        {
            throw new McpToolException("ProjectNotFound", $"Project '{path}' was not found.", new { projectPath = path });
        }

        // Loading replaces the held standalone project with the one read from this path.
        return ReloadFromDisk(path);
    }

    /// <summary>The staging solution of a pending review when there is one, else the loaded project.</summary>
    public Solution GetEffectiveSolution(string? projectPath) => GetMutationTargetSolution(projectPath);

    public Solution CreateProject(string projectPath, string? moduleName, string? solutionName, string? databasePlatform)
    {
        var path = ResolveRequestedPath(projectPath)!;
        // Because && binds tighter than ||, this rejects a non-empty directory or an existing
        // file, but accepts an existing empty directory.
        if (Directory.Exists(path) && Directory.EnumerateFileSystemEntries(path).Any() || File.Exists(path))
        {
            throw new McpToolException("ProjectAlreadyExists", $"'{path}' already exists.", new { projectPath = path });
        }

        // A blank name takes the default platform. Any other name must match an available
        // platform, ignoring case; an unknown name throws and lists the names that are available.
        var platform = string.IsNullOrWhiteSpace(databasePlatform)
            ? _databasePlatformSwitcher.DefaultPlatform
            : _databasePlatformSwitcher.AvaliablePlatforms.FirstOrDefault(p => string.Equals(p.Name, databasePlatform, StringComparison.OrdinalIgnoreCase))
              ?? throw new McpToolException("UnknownDatabasePlatform", $"Database platform '{databasePlatform}' is not available.",
                  new { available = _databasePlatformSwitcher.AvaliablePlatforms.Select(p => p.Name).ToArray() });

        // Without a solution name, the last path segment names it; "C:\Work\Shop" gives "Shop".
        var name = string.IsNullOrWhiteSpace(solutionName) ? Path.GetFileNameWithoutExtension(path) : solutionName;
        // The connection settings come from the chosen platform itself.
        var solution = (Solution)_solutionManager.CreateNewSolution(name, _databasePlatformSwitcher.Get(platform).CreateConnectionSettings());
        if (!string.IsNullOrWhiteSpace(moduleName))
        {
            // Only a non-blank module name replaces the name that CreateNewSolution gave.
            solution.Module.Name = moduleName;
        }

        // As the designer's new project: the default culture, and the common resources holding its defaults.
        solution.Settings.DefaultCulture = _localizationService.DefaultCultureKey;
        solution.Module.CommonResources.RestoreDefaults(_localizationService.GetCulture(solution.Settings.DefaultCulture));
        // Saved before it is held and handed to Desktop, so Open below reads a project that exists
        // on disk.
        solution.Save(path, SerializationType.Json);
        _standaloneSolution = solution;
        // Uses the path the solution reports after saving, so later IsSamePath checks compare
        // against that value.
        _standalonePath = solution.SolutionPath;
        // Only the desktop implementation of the context can open the project; otherwise it stays
        // standalone for MCP alone.
        if (_solutionService is IViewModelSolutionService desktop)
        {
            desktop.Open(solution.SolutionPath);
        }

        return solution;
    }

    /// <summary>Saving past a pending review would write changes the user has not approved.</summary>
    public void SaveProject(string? projectPath)
    {
        // The check is global: any pending session blocks saving, whichever project was asked for.
        if (_mutationReviewService.HasPendingSession)
        {
            throw new McpToolException("ReviewPending", "MCP changes are waiting for review; approve or discard them in Desktop first.");
        }

        // Saves to the project's own SolutionPath; Save throws when that path is blank.
        Save(EnsureProjectLoaded(projectPath));
    }

    public Solution ReloadProject(string? projectPath) => Reload(EnsureProjectLoaded(projectPath));

    /// <summary>
    /// The validation service picks a validator by the type it is called with, so each item is
    /// validated as its own type, as the validation pane does; an item whose check throws is one
    /// "inconsistent state" error, as there.
    /// </summary>
    public ValidationReport Validate(Solution solution)
    {
        var report = new ValidationReport();
        var module = solution.Module;
        // Wrapping the module in an array makes T Module, so the validator for modules is chosen.
        Check(report, new[] { module });
        Check(report, module.DataObjects);
        // Properties of all entities are flattened and checked by their own property types. The
        // order of these calls sets the order of entries in the report.
        Check(report, module.DataObjects.SelectMany(e => e.GetPlainProperties()));
        Check(report, module.DataObjects.SelectMany(e => e.GetNavigationProperties()));
        Check(report, module.DataQueries);
        Check(report, module.Wizards);
        // Screens are reached through their groups; the groups themselves are not validated.
        Check(report, module.ScreenGroups.SelectMany(g => g.Screens));
        Check(report, module.Enums);
        Check(report, module.CustomTypes);
        return report;
    }

    /// <summary>
    /// Keeping T generic lets the item's static type reach Validate, which chooses the validator by
    /// it.
    /// </summary>
    private void Check<T>(ValidationReport report, IEnumerable<T> items) where T : class, ITreeItemModel
    {
        foreach (var item in items)
        {
            try
            {
                // ToList forces each lazy result inside the try. Both lists are built before
                // either is added, so a throw in either pass leaves only the single entry from the
                // catch for this item.
                var errors = _validationService.Validate(item, ValidationType.Error).ToList();
                var warnings = _validationService.Validate(item, ValidationType.Warning).ToList();
                // Each failure is tagged with the item's name only, so two items with the same
                // name cannot be told apart in the report.
                report.Errors.AddRange(errors.Select(f => new ValidationReportItem(item.Name, f.PropertyName, f.ErrorMessage)));
                report.Warnings.AddRange(warnings.Select(f => new ValidationReportItem(item.Name, f.PropertyName, f.ErrorMessage)));
            }
            catch (Exception)
            {
                // The property is null, as the failure belongs to the item as a whole.
                report.Errors.Add(new ValidationReportItem(item.Name, null, ValidationMessageResources.Solution_InconsistentState));
            }
        }
    }

    /// <summary>
    /// Exports through the local export module once the server has authorized it; a refusal is the
    /// tool's error with the server's message.
    /// </summary>
    public object Export(Solution solution, string exportPath)
    {
        // The manager is pointed at this solution before a module is chosen and checked.
        _exportModuleManager.UpdateSolution(solution);
        // With several modules the local one is selected; a single module is used as it is.
        if (!_exportModuleManager.IsSingleModule)
        {
            _exportModuleManager.SetCurrentLocal();
        }

        var exportModule = _exportModuleManager.Current;
        // The module's own message becomes the tool error when its prerequisites fail.
        if (!exportModule.CheckPreRequirements(solution, out var message))
        {
            throw new McpToolException("ExportPrerequisitesFailed", message);
        }

        var settings = new SolutionExportSettings { ExportPath = exportPath };
        // Collects the export's messages, which become the error details when the export returns
        // null.
        var trace = new NotifedTrace();
        // The sign-in service authorizes the export. CancellationToken.None means the export
        // cannot be cancelled from here.
        var result = _exportModuleManager.ExportAuthorized(_signInService, solution, settings, trace, new NotifedProgress(), CancellationToken.None)
            ?? throw new McpToolException("ExportFailed", "The export failed.", trace.Builder.ToString());
        // previewUrl is null when the result has no preview address.
        return new { exportPath, previewUrl = result.PreviewUrl?.ToString() };
    }

    private void Save(Solution solution)
    {
        // Fails with a tool error here rather than letting Save run without a target.
        if (string.IsNullOrWhiteSpace(solution.SolutionPath))
        {
            throw new McpToolException("ProjectPathUnknown", "The project has no path to save to.");
        }

        solution.Save();
    }

    /// <summary>The project open in Desktop reloads there; one MCP loaded reloads from disk.</summary>
    private Solution Reload(Solution solution) =>
        _solutionService.HasSolution && _solutionService.Value == solution
            ? ReloadLiveProjectUi(solution.SolutionPath)
            : ReloadFromDisk(solution.SolutionPath);

    private Solution ReloadFromDisk(string projectPath)
    {
        // A directory is read as a JSON project; anything else is read as a binary file.
        var type = Directory.Exists(projectPath) ? SerializationType.Json : SerializationType.Binary;
        var solution = (Solution)_solutionManager.Load(projectPath, type);
        // Reloading even the Desktop project's path through here makes it the held standalone
        // project.
        _standaloneSolution = solution;
        _standalonePath = solution.SolutionPath;
        return solution;
    }

    /// <summary>
    /// Fallback order: the solution's own path, then the pending session's project path, then the
    /// held standalone path.
    /// </summary>
    private string? ResolveProjectPath(Solution solution) =>
        !string.IsNullOrWhiteSpace(solution.SolutionPath) ? solution.SolutionPath : _mutationReviewService.TryGetSessionProjectPath() ?? _standalonePath;

    /// <summary>A relative path is taken against the first of Mcp:AllowedProjectRoots.</summary>
    private string? ResolveRequestedPath(string? projectPath)
    {
        if (string.IsNullOrWhiteSpace(projectPath))
        {
            return null;
        }

        // Blank roots are skipped. With no usable root, GetFullPath resolves a relative path
        // against the process's current directory; with root "D:\Projects", "Shop" gives
        // "D:\Projects\Shop".
        var root = _options.AllowedProjectRoots.FirstOrDefault(r => !string.IsNullOrWhiteSpace(r));
        return Path.GetFullPath(Path.IsPathRooted(projectPath) || root == null ? projectPath : Path.Combine(root, projectPath));
    }

    /// <summary>
    /// Only the left side is made absolute here, because callers pass a right side that
    /// ResolveRequestedPath has already resolved.
    /// </summary>
    private static bool IsSamePath(string? left, string right) =>
        !string.IsNullOrWhiteSpace(left)
        && string.Equals(Path.GetFullPath(left).TrimEnd(Path.DirectorySeparatorChar), right.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
}
