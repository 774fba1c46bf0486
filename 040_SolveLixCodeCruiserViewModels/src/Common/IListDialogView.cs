/*
 * Describes a list editor that binds WPF commands for adding, deleting and moving entries up or
 * down to an untyped item collection and a settable selection.
 */
using System.Collections;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Common
{
    public interface IListDialogView
    {
        ICommand AddCommand { get; }
        ICommand DeleteCommand { get; }
        ICommand MoveDownCommand { get; }
        ICommand MoveUpCommand { get; }

        IEnumerable AllItems { get; }
        object SelectedItem { get; set; }
    }
}
