/*
 * Tree item for a global context that also implements ISystem and exposes its IGlobalContext
 * model.
 */
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    public interface IGlobalContextViewModel : ITreeItemViewModel, ISystem
    {
        IGlobalContext Model { get; }
    }
}
