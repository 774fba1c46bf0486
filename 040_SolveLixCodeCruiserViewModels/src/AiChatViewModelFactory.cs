/*
 * Assembles the AI chat view model from fourteen services resolved from the provider. They cover
 * chat orchestration, mutation coordination, attachment text extraction, speech recognition, file
 * dialogs, AI options, sign-in, the model catalog, environment, solution access, document panes
 * and commands.
 */
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Panes;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class AiChatViewModelFactory : IAiChatViewModelFactory
    {
        private readonly IServiceProvider			_provider;


        /// <summary>
        /// Stores the provider only; nothing is resolved until Create is called.
        /// </summary>
        public AiChatViewModelFactory(IServiceProvider provider)
        {
            this._provider = provider;
        }


        //Methods (Public)
        AiChatViewModel IAiChatViewModelFactory.Create()
        {
            // Arguments are resolved left to right in constructor order, so the first unregistered
            // service stops creation with InvalidOperationException. AiServiceOptions and
            // DocumentPanesViewModel are requested as concrete types, so each must be registered
            // under its own type for this lookup to succeed.
            return (new AiChatViewModel(
                _provider.GetRequiredService<IAiChatOrchestrator>(),
                _provider.GetRequiredService<IAiChatMutationCoordinator>(),
                _provider.GetRequiredService<IAiChatAttachmentTextExtractor>(),
                _provider.GetRequiredService<IAiChatSpeechRecognizer>(),
                _provider.GetRequiredService<IOpenDialogService>(),
                _provider.GetRequiredService<AiServiceOptions>(),
                _provider.GetRequiredService<ISignInService>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IDialogCommands>(),
                _provider.GetRequiredService<IAiModelsCatalogClient>(),
                _provider.GetRequiredService<IEnvironmentService>(),
                _provider.GetRequiredService<IViewModelSolutionService>(),
                _provider.GetRequiredService<DocumentPanesViewModel>(),
                _provider.GetRequiredService<ICommandFactory>()));
        }
    }
}
