/*
 * Creates the parameters tab for a parent ScreenViewModel; wizards get theirs from a separate
 * factory.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IParametersScreenTabViewModelFactory
    {
        ParametersScreenTabViewModel Create(ScreenViewModel parent);
    }
}
