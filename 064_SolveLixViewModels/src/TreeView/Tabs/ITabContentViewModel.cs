/*
 * Captioned tab with a selection view and a settable visibility; ApplySelectedItemFromArea returns
 * a bool.
 */
using System.ComponentModel;

namespace SolveLix.ViewModels.TreeView.Tabs
{
    public interface ITabContentViewModel : INotifyPropertyChanged
    {
        string Caption { get; }

        IDataSelectionViewModel Content { get; }

        bool IsVisible { get; set; }

        bool ApplySelectedItemFromArea(ITreeItemViewModel item);
    }
}
