/*
 * Creates the presentation tab for the given parent ScreenViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IPresentationScreenTabViewModelFactory
    {
        PresentationScreenTabViewModel Create(ScreenViewModel parent);
    }
}
