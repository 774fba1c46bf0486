/*
 * Keeps the export modules, tracks the selected one, and moves every module's settings in and out
 * of the open solution. Switching solutions, or saving and restoring a layout, saves settings to
 * the current solution before loading them, and both steps are skipped while no solution is set.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.ViewModels.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Export;

public sealed class ExportModuleManager :
    IExportModuleManager,
    ISolutionObserver
{
    private IExportModule? _current;
    private ISolution? _solution;
    private readonly IExportModule[] _modules;
    
    public ExportModuleManager(IEnumerable<IExportModule> modules)
    {
        // Copying to an array fixes the module order, so the first module in the injected sequence
        // is selected by default. With no modules, _current stays null and Current returns null.
        _modules = modules.ToArray();
        if (_modules.Length > 0)
        {
            SetCurrent(Modules[0].Key);
        }
    }

    public IExportModule Current => _current!;

    public IExportModule[] Modules => _modules ?? Array.Empty<IExportModule>();

    public void SetCurrent(string key)
    {
        // Keys are compared with ordinal equality. An unknown key sets _current to null before the
        // exception, so the previous selection is lost.
        _current = Modules.FirstOrDefault(m => m.Key == key);
        if (_current is null)
        {
            throw new InvalidOperationException("Unable to load export module");
        }
    }

    public bool Contains(string key) => _modules.Any(m => m.Key == key);

    public bool IsSingleModule => Modules.Length == 1;

    public bool HasModules => Modules.Length > 0;
    void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context)
    {
        UpdateSolution(context?.Value);
    }

    public void UpdateSolution(ISolution solution)
    {
        // Saving first writes the modules' state into the outgoing solution; loading first would
        // overwrite it. A null context passes null here, which saves to the old solution and then
        // skips loading.
        SaveModulesSettings();
        _solution = solution;
        LoadModulesSettings();
    }

    private void LoadModulesSettings()
    {
        if (_solution is null)
        {
            return;
        }

        foreach (var module in Modules)
        {
            module.LoadSettings(_solution);
        }
    }

    private void SaveModulesSettings()
    {
        if (_solution is null)
        {
            return;
        }

        foreach (var module in Modules)
        {
            module.SaveSettings(_solution);
        }
    }

    /// <summary>
    /// Both layout hooks ignore their arguments and act only on the solution set by UpdateSolution.
    /// </summary>
    public void SaveSolutionLayout(SolutionLayoutSettings settings)
    {
        SaveModulesSettings();
    }

    public void RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, SolutionLayoutSettings settings)
    {
        LoadModulesSettings();
    }
}
