/*
 * Typed member view model for a data object property that also implements ISystem and redeclares
 * Model as IDataObjectProperty.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects
{
    public interface IDataObjectPropertyViewModel : ITypedMemberViewModel, ISystem
    {
        IDataObjectProperty Model { get; }
    }
}
