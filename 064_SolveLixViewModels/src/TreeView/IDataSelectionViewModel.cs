using System.ComponentModel;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// Init supplies the starting selection; SelectedItem is read-only, so later changes come from
    /// the implementation.
    /// </summary>
    public interface IDataSelectionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the selected item instance.
        /// </summary>
        ITreeItemViewModel SelectedItem { get; }

        /// <summary>
        /// Initializes the view model area for the selection service.
        /// </summary>
        /// <param name="selectedItem">Selected item for the start up.</param>
        void Init(ITreeItemViewModel selectedItem);
    }
}
