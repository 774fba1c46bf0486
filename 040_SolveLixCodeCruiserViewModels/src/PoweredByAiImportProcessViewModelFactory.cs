/*
 * Creates the PoweredByAiImportProcessViewModel page and supplies the domain import service,
 * domain generation service, sign-in service and command factory from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.CodeCruiser.ViewModels.Services.Generation;
using SolveLix.CodeCruiser.ViewModels.Services.Import;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PoweredByAiImportProcessViewModelFactory : IPoweredByAiImportProcessViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public PoweredByAiImportProcessViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Each call returns a new page with its four services resolved at call time; any
        /// unregistered one makes GetRequiredService throw InvalidOperationException, and no page
        /// is created.
        /// </summary>
        PoweredByAiImportProcessViewModel IPoweredByAiImportProcessViewModelFactory.Create()
        {
            return new PoweredByAiImportProcessViewModel(_provider.GetRequiredService<IDomainImportService>(),
                                                         _provider.GetRequiredService<IDomainGenerationService>(),
                                                         _provider.GetRequiredService<ISignInService>(),
                                                         _provider.GetRequiredService<ICommandFactory>());
        }
    }
}
