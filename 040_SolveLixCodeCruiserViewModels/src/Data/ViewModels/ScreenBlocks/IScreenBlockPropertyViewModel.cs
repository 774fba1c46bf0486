/*
 * Tree node contract for a screen block property. It exposes the block property's editable
 * properties and a way to signal that its appearance changed.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks
{
    public interface IScreenBlockPropertyViewModel : ITreeItemViewModel, ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem
    {
        IScreenBlockPropertyProperties Properties { get; }

        void RaiseAppearanceChanged();
    }
}
