/*
 * Creates an EnumTypeAreaViewModel attached to the given parent tree view model.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IEnumTypeAreaViewModelFactory
    {
        EnumTypeAreaViewModel Create(BaseTreeViewModel parent);
    }
}
