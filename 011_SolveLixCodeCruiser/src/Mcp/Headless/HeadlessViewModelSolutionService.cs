using System.Collections.ObjectModel;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Data;

namespace SolveLix.CodeCruiser.Mcp.Headless;

/// <summary>
/// Minimal <see cref="IViewModelSolutionService"/> for CC-V2-022 headless viewmodel
/// instantiation. No solution is ever open: the service returns
/// <c>HasSolution = false</c> and <c>Value = null</c>. The mutating methods
/// (<see cref="Open"/>, <see cref="ReOpen"/>, <see cref="Reload"/>,
/// <see cref="ApplyModuleFromStaging"/>, <see cref="EnsureUserManagement"/>)
/// are intentional no-ops.
/// </summary>
internal sealed class HeadlessViewModelSolutionService
    : IViewModelSolutionService, IViewModelSolutionServiceContext
{
    /// <summary>
    /// Always false, so callers that check HasSolution before reading Value never reach the null
    /// solution.
    /// </summary>
    public bool HasSolution
    {
        get { return false; }
    }

    public ISolution Value
    {
        get { return null; }
    }

    /// <summary>
    /// The explicit context view is null too, matching the public Value so both interfaces report
    /// the same empty state.
    /// </summary>
    Solution IViewModelSolutionServiceContext.Value
    {
        get { return null; }
    }

    /// <summary>
    /// Empty rather than null, so callers that format or combine the export path get a string and
    /// never throw.
    /// </summary>
    public string DefaultExportPath
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// Returns an empty string, not null, because no solution file exists to hash.
    /// </summary>
    public string GetSolutionFilePathHash()
    {
        return string.Empty;
    }

    public SolutionUpdateKind UpdateKind
    {
        get { return SolutionUpdateKind.Full; }
    }

    /// <summary>
    /// Open, ReOpen and Reload change nothing, so HasSolution stays false whatever path is passed.
    /// </summary>
    public void Open(string solutionPath)
    {
        // Intentionally empty for headless CC-V2-022.
    }

    public void ReOpen(string solutionPath)
    {
        // Intentionally empty for headless CC-V2-022.
    }

    public void Reload()
    {
        // Intentionally empty for headless CC-V2-022.
    }

    public void ApplyModuleFromStaging(Module stagingModule)
    {
        // Intentionally empty for headless CC-V2-022.
    }

    public void EnsureUserManagement()
    {
        // Intentionally empty for headless CC-V2-022.
    }

    /// <summary>
    /// Created once per service, so every caller sees the same empty resource manager and its
    /// collections.
    /// </summary>
    public IViewResourceManager ResourceManager { get; } = new HeadlessViewResourceManager();
}

/// <summary>
/// Empty <see cref="IViewResourceManager"/>. Adding and removing resources does
/// nothing, no image preview is returned, and the <see cref="Images"/> /
/// <see cref="Icons"/> collections stay empty.
/// </summary>
internal sealed class HeadlessViewResourceManager : IViewResourceManager
{
    public void AddResources(params string[] files)
    {
        // Intentionally empty.
    }

    public void RemoveResources(params SolveLix.CodeCruiser.Data.Contracts.Resources.ResFileLink[] links)
    {
        // Intentionally empty.
    }

    /// <summary>
    /// Null for every link, so callers must handle a missing preview.
    /// </summary>
    public ResLinkImagePreview GetImagePreview(SolveLix.CodeCruiser.Data.Contracts.Resources.ResFileLink link)
    {
        return null;
    }

    /// <summary>
    /// Images and Icons are never filled; views bound to them stay empty without being handed a
    /// null collection.
    /// </summary>
    public ObservableCollection<ResLinkImagePreview> Images { get; } = new ObservableCollection<ResLinkImagePreview>();

    public ObservableCollection<ResLinkImagePreview> Icons { get; } = new ObservableCollection<ResLinkImagePreview>();
}
