/*
 * Tree node contract for a screen item that reports its ScreenItemType, so callers can branch on
 * the kind of item.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    public interface IScreenItemViewModel : ITreeItemViewModel, ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem
    {
        ScreenItemType ItemType { get; }
    }
}
