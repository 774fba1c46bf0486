/*
 * Changes the data type of a plain property on a data object to a new DataTypeHandle, and returns
 * a bool reporting the outcome.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    public interface ITreeModelMaintenanceService
    {
        bool ChangeTypeDataObjectProperty(IDataObject obj, IPlainDataObjectProperty property, DataTypeHandle newDataType);
    }
}
