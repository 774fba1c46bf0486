/*
 * Creates the block relations tab view model for the given parent ScreenViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IBlockRelationsScreenTabViewModelFactory
    {
        BlockRelationsScreenTabViewModel Create(ScreenViewModel parent);
    }
}
