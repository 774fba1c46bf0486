using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Common.Logging;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Maintaince
{
    /// <summary>
    /// Maintenance operations on a whole solution. Clean-up takes an optional trace, which may be
    /// null when no log entries are wanted. Changing a property type needs the solution, the owning
    /// data object, the property and the target data type handle, and returns the results of that
    /// change.
    /// </summary>
    public interface ISolutionMaintainceService
    {
        /// <summary>
        /// Performs some general clean up in a solution
        /// </summary>
        /// <param name="solution">The solution to clean</param>
        /// <param name="trace">The trace to record log entries</param>
        /// <returns>The clean up results</returns>
        CleapUpResult CleanUp(ISolution solution, ITrace trace = null);

        /// <summary>
        /// Change the properties of a data object for a work item
        /// </summary>
        /// <param name="solution">The solution</param>
        /// <param name="obj">The object whose property will be changed</param>
        /// <param name="property">The property that will be changed</param>
        /// <param name="newDataType">The new datatype of the property</param>
        /// <returns>The results of the operation</returns>
        MaintainceResults ChangeTypeDataObjectProperty(ISolution solution, IDataObject obj, IPlainDataObjectProperty property, DataTypeHandle newDataType);
    }
}
