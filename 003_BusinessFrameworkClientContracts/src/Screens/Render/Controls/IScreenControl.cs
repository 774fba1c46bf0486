/*
 * Contract for a content control that receives and exposes a screen view model.
 */
using BusinessFramework.Contracts.GuiSettings.Screens;

namespace BusinessFramework.Client.Contracts.Screens.Render.Controls
{
    public interface IScreenControl : IContentControl
    {
        IScreenViewModel ViewModel { get; }
        void InitViewModel(IScreenViewModel viewModel);
    }
}
