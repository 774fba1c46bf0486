/*
 * Creates the import process wizard page view model and resolves its solution cleanup service from
 * the injected service provider on each call.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ImportProcessPageViewModelFactory : IImportProcessPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ImportProcessPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// GetRequiredService throws InvalidOperationException when ISolutionCleanupService is not
        /// registered, so no page is built without that service.
        /// </summary>
        ImportProcessPageViewModel IImportProcessPageViewModelFactory.Create()
        {
            return new ImportProcessPageViewModel(_provider.GetRequiredService<ISolutionCleanupService>());
        }
    }
}
