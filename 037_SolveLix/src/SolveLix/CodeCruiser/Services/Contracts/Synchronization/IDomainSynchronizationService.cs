/*
 * Synchronizes the UI for one module through the given ISolutionService.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.Services.Contracts.Synchronization
{
    public interface IDomainSynchronizationService
    {
        void SynchronizeUi(IModule module, ISolutionService solutionService);
    }
}
