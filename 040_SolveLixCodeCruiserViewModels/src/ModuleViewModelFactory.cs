/*
 * Wraps a Module tree item in a ModuleViewModel and supplies the localization service, settings
 * service and system map area factory from the provider. Only the overload that takes a model can
 * be used; the parameterless one throws.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ModuleViewModelFactory : ITreeViewModelFactory<ModuleViewModel>
    {
        private readonly IServiceProvider _provider;

        public ModuleViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException, since a module view model is only built around an
        /// existing model.
        /// </summary>
        ModuleViewModel ITreeViewModelFactory<ModuleViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model must be a Module, or the cast throws InvalidCastException before any service
        /// is resolved, because the cast is the first argument evaluated.
        /// </summary>
        ModuleViewModel ITreeViewModelFactory<ModuleViewModel>.Create(ITreeItemModel model)
        {
            return new ModuleViewModel((Module)model, _provider.GetRequiredService<ILocalizationService>()
                                                              , _provider.GetRequiredService<ISettingsService>()
                                                              , _provider.GetRequiredService<ISystemMapAreaViewModelFactory>());
        }
    }
}
