/*
 * Registers the validation service and its validators with the dependency injection container: one
 * ValidationService as the IValidationService singleton, then a flat list of ICustomValidator
 * singletons, error checks first and warning checks after. The container passes every
 * ICustomValidator registration to ValidationService as one sequence, in registration order. The
 * service takes the first validator in that sequence that matches both the target type and the
 * ValidationType, so the order below sets which validator wins when two match.
 */
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Errors;
using SolveLix.CodeCruiser.Services.Validation.Warnings;
using ErrorScreenValidator = SolveLix.CodeCruiser.Services.Validation.Errors.ErrorScreenValidator;
using WarningDataObjectValidator = SolveLix.CodeCruiser.Services.Validation.Warnings.WarningDataObjectValidator;
using WarningModuleValidator = SolveLix.CodeCruiser.Services.Validation.Warnings.WarningModuleValidator;
using WarningPropertyValidator = SolveLix.CodeCruiser.Services.Validation.Warnings.WarningPropertyValidator;
using WarningScreenValidator = SolveLix.CodeCruiser.Services.Validation.Warnings.WarningScreenValidator;
using WarningSolutionValidator = SolveLix.CodeCruiser.Services.Validation.Warnings.WarningSolutionValidator;

namespace SolveLix.CodeCruiser.Services.Validation
{
    /// <summary>
    /// AddSingleton appends rather than replaces, so calling Configure twice registers every
    /// validator twice; the first-match lookup in ValidationService would then still return the
    /// earliest copy.
    /// </summary>
    public static class ValidationDependencyConfiguration
    {
        public static void Configure(IServiceCollection services)
        {
            // With singleton lifetime the service, and the validator cache it holds, lasts as long
            // as the container, so every caller shares the same cached lookups.
            services.AddSingleton<IValidationService, ValidationService>();
            
            //Errors
            services.AddSingleton<ICustomValidator, ErrorSolutionValidator>();
            services.AddSingleton<ICustomValidator, ErrorModuleValidator>();
            services.AddSingleton<ICustomValidator, ErrorDataObjectValidator>();
            services.AddSingleton<ICustomValidator, ErrorPlainDataObjectPropertyValidator>();
            services.AddSingleton<ICustomValidator, ErrorNavigationDataObjectPropertyValidator>();
            services.AddSingleton<ICustomValidator, ErrorExternalSourceDataObjectValidator>();
            services.AddSingleton<ICustomValidator, ErrorPlainExternalSourceDataObjectPropertyValidator>();
            services.AddSingleton<ICustomValidator, ErrorDataQueryValidator>();
            services.AddSingleton<ICustomValidator, ErrorPathDataQueryPropertyValidator>();
            services.AddSingleton<ICustomValidator, ErrorComputedDataQueryPropertyValidator>();
            services.AddSingleton<ICustomValidator, ErrorScreenGroupValidator>();
            // ErrorScreenValidator is aliased at the top to the class in the Errors namespace, and
            // a using alias takes precedence over names brought in by namespace imports, so this
            // line registers exactly that class.
            services.AddSingleton<ICustomValidator, ErrorScreenValidator>();
            services.AddSingleton<ICustomValidator, ErrorSplitContainerValidator>();
            services.AddSingleton<ICustomValidator, ErrorBlockRegionValidator>();
            services.AddSingleton<ICustomValidator, ErrorChartScreenBlockValidator>();
            services.AddSingleton<ICustomValidator, ErrorDashboardScreenBlockValidator>();
            services.AddSingleton<ICustomValidator, ErrorDetailsScreenBlockValidator>();
            services.AddSingleton<ICustomValidator, ErrorGridScreenBlockValidator>();
            services.AddSingleton<ICustomValidator, ErrorActionItemValidator>();
            services.AddSingleton<ICustomValidator, ErrorWizardValidator>();
            services.AddSingleton<ICustomValidator, ErrorWizardPageValidator>();
            services.AddSingleton<ICustomValidator, ErrorPropertyControlValidator>();
            services.AddSingleton<ICustomValidator, ErrorClientActionImplementationServiceValidator>();
            services.AddSingleton<ICustomValidator, ErrorServerActionImplementationServiceValidator>();
            services.AddSingleton<ICustomValidator, ErrorActionImplementationValidator>();
            services.AddSingleton<ICustomValidator, ErrorGlobalContextValidator>();
            services.AddSingleton<ICustomValidator, ErrorEnumValidator>();
            services.AddSingleton<ICustomValidator, ErrorCustomTypeValidator>();
            services.AddSingleton<ICustomValidator, ErrorFileStorageValidator>();
            services.AddSingleton<ICustomValidator, ErrorNotifierValidator>();
            services.AddSingleton<ICustomValidator, ErrorGlobalPermissionsValidator>();
            services.AddSingleton<ICustomValidator, ErrorGlobalPermissionValidator>();

            //Warnings
            services.AddSingleton<ICustomValidator, WarningSolutionValidator>();
            // The warning names are aliased to the Warnings namespace classes. Each warning
            // validator takes an ISolutionService in its constructor, so the container can build
            // these singletons only if ISolutionService is also registered.
            services.AddSingleton<ICustomValidator, WarningModuleValidator>();
            services.AddSingleton<ICustomValidator, WarningDataObjectValidator>();
            services.AddSingleton<ICustomValidator, WarningPropertyValidator>();
            services.AddSingleton<ICustomValidator, WarningScreenValidator>();
        }
    }
}
