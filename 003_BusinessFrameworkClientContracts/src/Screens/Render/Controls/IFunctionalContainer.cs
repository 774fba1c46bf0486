/*
 * Contract for a content control that may have a toolbar and a quick filter. Each is initialized
 * separately: the filter with its view model, the toolbar with action items.
 */
using BusinessFramework.Client.Contracts.Actions;
using BusinessFramework.Client.Contracts.Screens.DataBlocks;

namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface IFunctionalContainer : IContentControl
    {
        bool HasToolbar { get; }
        bool HasQuickFilter { get; }
        void InitQuickFilterViewModel(IQuickFilterViewModel viewModel);
        void InitToolbarActions(IActionItem[] actions);
    }
}
