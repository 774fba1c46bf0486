using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// Builds the AI models dialog from the container's catalog client, AI settings and settings
    /// store.
    /// </summary>
    internal sealed class AiModelsDialogViewModelFactory : IAiModelsDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public AiModelsDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        AiModelsDialogViewModel IAiModelsDialogViewModelFactory.Create()
        {
            // Services are resolved on each Create call, not in the constructor. A missing
            // registration therefore throws when the dialog is opened, not when the factory is
            // built.
            return new AiModelsDialogViewModel(
                _provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                _provider.GetRequiredService<IAiModelsCatalogClient>(),
                _provider.GetRequiredService<AiServiceOptions>(),
                _provider.GetRequiredService<IAiSettingsStore>());
        }
    }
}
