/*
 * Typed member view model for an entity field that redeclares Model as IEntityField, so callers
 * get the field contract directly.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels
{
    public interface IEntityFieldViewModel : ITypedMemberViewModel, ITreeItemViewModel
    {
        IEntityField Model { get; }
    }
}
