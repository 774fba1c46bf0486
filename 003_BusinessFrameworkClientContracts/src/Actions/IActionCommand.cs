/*
 * Contracts for action items. Every item reports its type. Active items also describe themselves
 * and raise property change notifications. Commands add an Execute method guarded by CanExecute.
 */
using System.ComponentModel;

namespace BusinessFramework.Client.Contracts.Actions
{
    public interface IActionCommand : IActiveActionItem
    {
        bool CanExecute { get; }
        void Execute();
    }

    public interface IActionItem
    {
        ActionItemType Type { get; }
    }

    public interface IActiveActionItem : IActionItem, INotifyPropertyChanged
    {
        string Key { get; }
        string Title { get; }
        string Description { get; }
        string Image { get; }
        BusinessFramework.Contracts.GuiSettings.Actions.ShortcutKey? Shortcut { get; }
    }
}
