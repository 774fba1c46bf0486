/*
 * Builds screen view models from tree items. Each screen receives a tab factory for its own tabs
 * and the settings service, both resolved from the container when Create runs.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ScreenViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Screens.ScreenViewModel>
    {
        private readonly IServiceProvider _provider;

        public ScreenViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Screens.ScreenViewModel ITreeViewModelFactory<Data.ViewModels.Screens.ScreenViewModel>.Create()
        {
            // Always throws NotSupportedException; this factory never builds a screen view model
            // without a model.
            throw new NotSupportedException();
        }

        Data.ViewModels.Screens.ScreenViewModel ITreeViewModelFactory<Data.ViewModels.Screens.ScreenViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // The cast throws InvalidCastException if the model is not a Screen. A missing tab
            // factory or settings service makes GetRequiredService throw
            // InvalidOperationException.
            return new Data.ViewModels.Screens.ScreenViewModel((SolveLix.CodeCruiser.Data.Screens.Screen)model, _provider.GetRequiredService<Data.ViewModels.Screens.Tabs.IScreenTabViewModelFactory>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Settings.ISettingsService>());
        }
    }
}
