/*
 * Holds export modules keyed by string with one Current module; Contains can test a key before
 * SetCurrent selects it.
 */
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public interface IExportModuleManager
    {
        IExportModule Current { get; }
        void SetCurrent(string key);
        bool Contains(string key);
        bool IsSingleModule { get; }
        bool HasModules { get; }
        void UpdateSolution(ISolution solution);
    }
}
