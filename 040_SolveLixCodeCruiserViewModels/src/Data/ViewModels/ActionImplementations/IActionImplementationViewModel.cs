/*
 * Tree item for one action implementation that exposes the data type of its result.
 */
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    public interface IActionImplementationViewModel : ITreeItemViewModel
    {
        DataTypeHandle ResultDataType { get; }
    }
}
