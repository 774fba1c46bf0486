/*
 * Tree node contract for a screen content item, whose content is laid out by the
 * GridLayoutViewModel it exposes.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    public interface IScreenContentItemViewModel : ITreeItemViewModel, ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem
    {
        GridLayoutViewModel Content { get; }
    }
}
