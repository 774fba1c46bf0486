/*
 * Scoped factory for the three tabs of a screen editor: presentation, parameters and block
 * relations, each created for the given ScreenViewModel parent.
 */
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IScreenTabViewModelFactory
    {
        PresentationScreenTabViewModel CreatePresentation(ScreenViewModel parent);

        ParametersScreenTabViewModel CreateParameters(ScreenViewModel parent);

        BlockRelationsScreenTabViewModel CreateBlockRelations(ScreenViewModel parent);
    }
}
