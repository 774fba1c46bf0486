/*
 * Declares a tree-model maintenance contract for switching a data object's plain property to
 * another data type, reporting the outcome as a bool.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data
{
    public interface ITreeModelMaintanceService
    {
        bool ChangeTypeDataObjectProperty(DataObject obj, PlainDataObjectProperty property, DataTypeHandle newDataType);
    }
}
