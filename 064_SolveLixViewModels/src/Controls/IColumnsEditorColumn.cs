/*
 * Observable column for a columns editor, exposing its property set.
 */
using System.ComponentModel;

namespace SolveLix.ViewModels.Controls
{
    public interface IColumnsEditorColumn : INotifyPropertyChanged
    {
        IColumnsEditorColumnProperties Properties { get; }
    }
}
