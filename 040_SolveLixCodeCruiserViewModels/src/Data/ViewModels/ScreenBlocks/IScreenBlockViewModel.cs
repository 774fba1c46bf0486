using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks
{
    /// <summary>
    /// Base contract for every screen block node in the tree. Blocks that carry fields extend it
    /// with field management.
    /// </summary>
    public interface IScreenBlockViewModel : ITreeItemViewModel, ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem
    {
        IScreenBlockProperties Properties { get; }

        /// <summary>
        /// Whether the block's properties are valid (raised by its properties as "IsValid").
        /// </summary>
        bool IsValid { get; }
    }
}
