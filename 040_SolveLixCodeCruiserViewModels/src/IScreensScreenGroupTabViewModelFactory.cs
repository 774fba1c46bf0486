/*
 * Creates the screens tab for a parent ScreenGroupViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IScreensScreenGroupTabViewModelFactory
    {
        ScreensScreenGroupTabViewModel Create(ScreenGroupViewModel parent);
    }
}
