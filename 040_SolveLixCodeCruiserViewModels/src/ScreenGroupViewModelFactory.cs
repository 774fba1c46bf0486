/*
 * Builds screen group view models from tree items. Each one receives the screens-tab factory, so
 * the group can later create its own ScreensScreenGroupTabViewModel through
 * ScreensScreenGroupTabViewModelFactory.Create, passing itself as the parent.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ScreenGroupViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Screens.ScreenGroupViewModel>
    {
        private readonly IServiceProvider _provider;

        public ScreenGroupViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Screens.ScreenGroupViewModel ITreeViewModelFactory<Data.ViewModels.Screens.ScreenGroupViewModel>.Create()
        {
            // Always throws NotSupportedException; this factory needs a model to build a screen
            // group.
            throw new NotSupportedException();
        }

        Data.ViewModels.Screens.ScreenGroupViewModel ITreeViewModelFactory<Data.ViewModels.Screens.ScreenGroupViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Throws InvalidCastException if the model is not a ScreenGroup. The tab factory is
            // resolved here, on every call.
            return new Data.ViewModels.Screens.ScreenGroupViewModel((SolveLix.CodeCruiser.Data.Screens.ScreenGroup)model, _provider.GetRequiredService<IScreensScreenGroupTabViewModelFactory>());
        }
    }
}
