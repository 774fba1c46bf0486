/*
 * Assembles an ImportWizardContext from the caller's wizard mode, optional original solution and
 * wizard type, plus five services resolved from the provider on each call. Arguments go in the
 * constructor's order, so the wizard type is passed last even though it arrives as a Create
 * parameter next to the mode.
 */
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ImportWizardContextFactory : IImportWizardContextFactory
    {
        private readonly IServiceProvider _provider;

        public ImportWizardContextFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// originalSolution may be null and is passed on unchanged; each call returns a new
        /// context, and how the services are registered decides whether contexts share service
        /// instances.
        /// </summary>
        ImportWizardContext IImportWizardContextFactory.Create(ImportWizardMode mode, Solution? originalSolution, ImportWizardType wizardType)
        {
            return new ImportWizardContext(mode,
                                           originalSolution,
                                           _provider.GetRequiredService<global::SolveLix.Database.Contracts.IDatabasePlatformSwitcher>(),
                                           _provider.GetRequiredService<IOriginDatabaseSwitcher>(),
                                           _provider.GetRequiredService<ILocalizationService>(),
                                           _provider.GetRequiredService<ISolutionImportService>(),
                                           _provider.GetRequiredService<ISolutionManager>(),
                                           wizardType);
        }
    }
}
