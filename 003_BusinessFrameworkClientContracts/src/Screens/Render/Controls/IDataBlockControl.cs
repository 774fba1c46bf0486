/*
 * Contract for a data block control, initialized with a block view model, context menu action
 * items and a custom area object.
 */
using BusinessFramework.Client.Contracts.Actions;
using BusinessFramework.Client.Contracts.Screens.DataBlocks;

namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface IDataBlockControl : IScreenItemControl
    {
        void InitViewModel(IScreenBlockViewModel viewModel);
        void InitContextMenuActions(IActionItem[] items);
        void InitCustomArea(object viewModel);
    }
}
