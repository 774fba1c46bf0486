/*
 * Maintenance on a solution: CleanUp takes an optional trace, null by default, and
 * ChangeTypeDataObjectProperty gives one plain property of a data object a new DataTypeHandle.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Common.Logging;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Maintaince
{
    public interface ISolutionCleanupService
    {
        CleapUpResult CleanUp(ISolution solution, ITrace? trace = null);
        MaintainceResults ChangeTypeDataObjectProperty(ISolution solution, IDataObject obj, IPlainDataObjectProperty property, DataTypeHandle newDataType);
    }
}
