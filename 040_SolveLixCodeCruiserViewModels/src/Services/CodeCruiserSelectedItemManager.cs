/*
 * Extends the shared selected-item manager so it also reacts to solution events and wipes the
 * selection history when a solution is replaced or its layout restored. Light module refreshes
 * keep the history, and saving a layout does nothing.
 */
using System.Collections.Generic;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.Services.Contracts.Commands;
using SolveLix.ViewModels.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services
{
    /// <summary>
    ///     Implementation of the service that manages the currently selected view model and its history.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class CodeCruiserSelectedItemManager : SelectedItemManager, ISolutionObserver
    {
        public CodeCruiserSelectedItemManager(ICommandFactory commandFactory, ISelectedItemService service, ITreeItemViewModelResolver treeItemViewModelResolver, IEnumerable<ISelectedItemObserver> observers)
            : base(commandFactory, service, treeItemViewModelResolver, observers)
        {
        }

        /// <summary>
        /// Called for each solution update; only the update kind in the context is inspected.
        /// </summary>
        void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context)
        {
            // A light module refresh keeps the history; every other kind clears it.
            if (context.UpdateKind == SolutionUpdateKind.LightModuleRefresh)
                return;

            ClearHistory();
        }

        void ISolutionObserver.SaveSolutionLayout(ViewModels.Data.Settings.SolutionLayoutSettings settings)
        {
        }

        /// <summary>
        /// Restoring a layout always clears the history, whatever the settings or resolver passed
        /// in.
        /// </summary>
        void ISolutionObserver.RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, ViewModels.Data.Settings.SolutionLayoutSettings settings)
        {
            ClearHistory();
        }
    }
}
