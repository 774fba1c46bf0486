/*
 * Base for validators that read the module currently held by an injected solution service, with
 * helpers for subclasses: listing the module's data sources and their fields, finding the wizard
 * whose step pages contain a given property control, and reporting names that occur more than
 * once. Each property queries the service again on every access, so results follow whatever module
 * the service holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Contracts;
using StepWizardPage = SolveLix.CodeCruiser.Data.Wizards.StepWizardPage;
namespace SolveLix.CodeCruiser.Services.Validation.Common
{
    public abstract class CommonDataValidator<TInput> : CustomValidator<TInput>
    {
        private readonly ISolutionService _solutionService;
        protected CommonDataValidator(ISolutionService solutionService) => _solutionService = solutionService;
        /// <summary>
        /// The cast throws InvalidCastException if the service's module is not a Module instance.
        /// </summary>
        protected Module Module => (Module)_solutionService.Value.Module;
        protected IEnumerable<IDataSource> SolutionDataSources => Module.GetDataSources();
        protected IEnumerable<IEntityField> SolutionDataSourceFields => SolutionDataSources.SelectMany(s => s.Fields);
        protected IWizard GetWizard(PropertyControl control)
        {
            // Only StepWizardPage pages are searched, and controls are compared with ==. Single
            // throws when no wizard or more than one wizard contains the control.
            return Module.Wizards.Single(wizard => wizard.Pages.OfType<StepWizardPage>()
                .Any(stepWizardPage => stepWizardPage.Controls.Any(propertyControl => propertyControl == control)));
        }
        protected void ValidateDuplicateNames(IEnumerable<string> names, string itemName, ValidationContext<TInput> context)
        {
            //Duplicated Names
            var groupedTreeViewItemNames = from n in names
                                           group n by n
                into p
                                           where p.Count() > 1
                                           select p.Key;
            // Grouping uses default case-sensitive string equality, and each duplicated name is
            // reported once under "Name". For example, ["A","B","A","A"] adds one failure:
            // Duplicated <itemName> names 'A'.
            foreach (var duplicatedName in groupedTreeViewItemNames) context.AddFailure("Name", "Duplicated " + itemName + " names '" + duplicatedName + "'");
        }
    }
}
