/*
 * Tree item that pairs an ITypedMember model with its typed properties; it is the shared base of
 * the field and data object property view models.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common
{
    public interface ITypedMemberViewModel : ITreeItemViewModel
    {
        ITypedMember Model { get; }

        ITypedMemberModelProperties Properties { get; }
    }
}
