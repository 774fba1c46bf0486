/*
 * FluentValidation validators that report error-level failures for action implementations, action
 * items and block regions. Each constructor registers a single Custom rule over the whole object,
 * and that rule adds failures straight to the validation context. For action items, five checks
 * run in a fixed order: data source, wizard, custom action, parameter values and permissions. Each
 * check acts only on the item kinds it applies to, so one item can collect failures from several
 * checks. References are accepted when the tree resolver finds their key, and for entities and
 * wizards also when the module of the current solution holds a match, read fresh through
 * ISolutionService on each check.
 */
using System;
using System.Linq;
using FluentValidation;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.ViewModels.Services;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Validator for <see cref="ActionImplementation"/>
    /// </summary>
    public sealed class ErrorActionImplementationValidator : NameErrorValidator<ActionImplementation>
    {
        /// <summary>
        /// Create a new <see cref="ErrorActionImplementationValidator"/>
        /// </summary>
        public ErrorActionImplementationValidator(ISolutionService solutionService) : base(solutionService, NameErrors.Type)
        {
            // The rule targets the whole action so the lambda can see every parameter at once; the
            // inherited duplicate-name helper gets the parameter names and the "action parameter"
            // label.
            RuleFor(action => action).Custom((action, context) =>
            {
                //validate parameter names

                ValidateDuplicateNames(
                    action.Parameters.Select(parameter => parameter.Name),
                    "action parameter",
                    context);
            });
        }
    }


    /// <summary>
    /// Validator for <see cref="IActionItem"/>
    /// </summary>
    public sealed class ErrorActionItemValidator : NameErrorValidator<IActionItem>
    {
        /// <summary>
        /// Used to look up referenced entities, wizards, services and implementations by their tree
        /// key.
        /// </summary>
        private readonly ITreeItemViewModelResolver _resolver;
        /// <summary>
        /// Kept so CurrentModule can read the solution at validation time rather than once at
        /// construction.
        /// </summary>
        private readonly ISolutionService _solutionService;

        /// <summary>
        /// Create a new <see cref="ErrorActionItemValidator"/>
        /// </summary>
        public ErrorActionItemValidator(ISolutionService solutionService, ITreeItemViewModelResolver resolver) : base(solutionService, NameErrors.Type)
        {
            _resolver = resolver;
            _solutionService = solutionService;

            // None of these checks stops the ones after it, so a single item may collect several
            // failures in one pass.
            RuleFor(actionItem => actionItem).Custom((actionItem, context) =>
            {
                // validate module-bound references
                CheckDataSource(actionItem, context);
                CheckWizard(actionItem, context);
                CheckCustomAction(actionItem, context);

                // validate parameter values
                CheckCustomActionParameters(actionItem, context);

                // validate the permission context of the referenced action
                CheckPermissions(actionItem, context);
            });
        }

        /// <summary>
        /// Null when no solution is loaded or the solution's module is not a Data.Module; every
        /// caller in this class tolerates a null module.
        /// </summary>
        private Data.Module CurrentModule
        {
            get
            {
                if (!_solutionService.HasSolution)
                    return null;

                return _solutionService.Value?.Module as Data.Module;
            }
        }

        private void CheckDataSource(IActionItem actionItem, ValidationContext<IActionItem> context)
        {
            // Only delete and change-status actions carry an entity as their data source.
            if (!(actionItem is DeleteEntityAction) && !(actionItem is ChangeStatusAction))
                return;

            // Exactly one of the two casts succeeds here, so the entity comes from whichever
            // action type this is.
            var entity = (actionItem as DeleteEntityAction)?.Entity
                         ?? (actionItem as ChangeStatusAction)?.Entity;

            if (entity == null)
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Data Source", "No data source specified"));
                return;
            }

            // An entity passes if the resolver finds its tree key or the current module holds it.
            // There is no return after this failure, so the status checks below still run for a
            // change-status action.
            if (_resolver.Resolve(entity.TreeKey) == null && !IsKnownModuleEntity(entity))
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Data Source", "Invalid data source specified"));
            }

            if (actionItem is ChangeStatusAction changeStatusAction)
            {
                // An empty or whitespace name is reported as missing. A name that is set but
                // yields a null StatusField is reported as invalid.
                if (string.IsNullOrWhiteSpace(changeStatusAction.StatusFieldName))
                {
                    context.AddFailure(new FluentValidation.Results.ValidationFailure(
                        "Status field", "No status field specified"));
                }
                else if (changeStatusAction.StatusField == null)
                {
                    context.AddFailure(new FluentValidation.Results.ValidationFailure(
                        "Status field", "Invalid status field specified"));
                }

                // With no module the manager is null, and it is still passed on to
                // ResolveStatusEnum.
                var dataTypeManager = CurrentModule?.GetTypesManager();
                var statusEnum = changeStatusAction.ResolveStatusEnum(dataTypeManager);

                if (statusEnum == null)
                {
                    context.AddFailure(new FluentValidation.Results.ValidationFailure(
                        "Status enum", "No status enum specified. Select a Status enum or assign an enum datatype to the status field."));
                    // Without an enum the value checks below have nothing to test against, so
                    // checking stops here.
                    return;
                }

                if (statusEnum.Values == null || statusEnum.Values.Count == 0)
                {
                    context.AddFailure(new FluentValidation.Results.ValidationFailure(
                        "Status enum", "Selected status enum has no values"));
                    // An enum with no members cannot hold any status value, so the member lookup
                    // is skipped.
                    return;
                }

                // The default status value is optional. Only a non-null value that ResolveMember
                // cannot find in the enum fails.
                if (changeStatusAction.StatusValue != null &&
                    ChangeStatusAction.ResolveMember(statusEnum, changeStatusAction.StatusValue) == null)
                {
                    context.AddFailure(new FluentValidation.Results.ValidationFailure(
                        "Status value", "Invalid default status value for the selected enum"));
                }
            }
        }

        private void CheckWizard(IActionItem actionItem, ValidationContext<IActionItem> context)
        {
            if (!(actionItem is WizardAction wizardAction))
                return;

            if (wizardAction.Wizard == null)
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Wizard", "No wizard specified"));
                return;
            }

            // Same fallback as for entities: an unresolved tree key is accepted when the module
            // has a wizard with the same reference or the same name.
            if (_resolver.Resolve(wizardAction.Wizard.TreeKey) == null && !IsKnownModuleWizard(wizardAction.Wizard))
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Wizard", "Invalid wizard specified"));
            }
        }

        private void CheckCustomAction(IActionItem actionItem, ValidationContext<IActionItem> context)
        {
            if (!(actionItem is ICustomAction customAction))
                return;

            // The service is checked before the implementation. While the service is missing or
            // unresolved, only the service failure is reported and the implementation is not
            // examined.
            if (customAction.Service == null || _resolver.Resolve(customAction.Service.TreeKey) == null)
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Service", "No service specified"));
            }
            else if (customAction.Implementation == null || _resolver.Resolve(customAction.Implementation.TreeKey) == null)
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Action", "No action specified"));
            }
            else
            {
                //check implementation type
                if (customAction is ReportAction &&
                    customAction.Implementation.ResultDataType.GetDataType() != DataTypeExtensions.ReportType)
                {
                    context.AddFailure(new FluentValidation.Results.ValidationFailure(
                       "Action", "No action specified"));
                }
            }
        }

        private void CheckCustomActionParameters(IActionItem actionItem, ValidationContext<IActionItem> context)
        {
            // Only items implementing IAction have input values to check.
            if (!(actionItem is IAction actionWithParameters))
                return;
            
            // One value validator is built per validation pass and bound to the resolver and the
            // current module, which may be null.
            var valueValidator = new InputValueValidator(_resolver, CurrentModule);
            foreach (var parameter in actionWithParameters.Inputs)
            {
                string message;
                // Each input value is checked against its member's name, and the validator's out
                // message becomes the failure text.
                if (!valueValidator.Validate(parameter.Value, parameter.Member.Name, out message))
                {
                    context.AddFailure("Action parameter", message);
                }
            }
        }

        private static void CheckPermissions(IActionItem actionItem, ValidationContext<IActionItem> context)
        {
            // Each overload gets a cast that is null unless the item has that type, and it returns
            // false on null, so only the matching overload can report. The || stops at the first
            // true result, and at most one failure is added.
            var isInaccessibleSecurityContext =
                IsInaccessibleSecurityContext(actionItem as WizardAction)
                || IsInaccessibleSecurityContext(actionItem as DeleteEntityAction)
                || IsInaccessibleSecurityContext(actionItem as ChangeStatusAction)
                || IsInaccessibleSecurityContext(actionItem as ICustomAction);

            if (isInaccessibleSecurityContext)
            {
                context.AddFailure(new FluentValidation.Results.ValidationFailure(
                    "Action", "Action is used in an inaccessible security context"));
            }
        }

        private static bool IsInaccessibleSecurityContext(WizardAction wizardAction)
        {
            if (wizardAction?.Wizard == null)
                return false;

            // known wizard
            var securable = wizardAction.Wizard.Model as CodeCruiser.Data.Contracts.Common.ISecured;

            // A wizard whose model does not implement ISecured has no security settings to test.
            if (securable == null)
                return false;

            var result = false;
            // Each wizard action type is tested against the permissions it needs: create against
            // Create, edit against Read and Update, view against Read. Any other action type
            // yields false.
            switch (wizardAction.ActionType)
            {
                case Data.Contracts.Actions.ActionType.WizardCreateNew:
                    result = securable.Security.IsAnyPrivate(CodeCruiser.Data.Contracts.Security.SecurityPermission.Create);
                    break;
                case Data.Contracts.Actions.ActionType.WizardEdit:
                    result = securable.Security.IsAnyPrivate(
                        CodeCruiser.Data.Contracts.Security.SecurityPermission.Read,
                        CodeCruiser.Data.Contracts.Security.SecurityPermission.Update);
                    break;
                case Data.Contracts.Actions.ActionType.WizardView:
                    result = securable.Security.IsAnyPrivate(
                        CodeCruiser.Data.Contracts.Security.SecurityPermission.Read);
                    break;
            }
            return result;
        }

        private static bool IsInaccessibleSecurityContext(DeleteEntityAction deleteAction)
        {
            if (deleteAction?.Entity == null)
                return false;

            // Deleting an entity is tested against its Delete permission.
            return deleteAction.Entity.Security.IsAnyPrivate(
                CodeCruiser.Data.Contracts.Security.SecurityPermission.Delete);
        }

        private static bool IsInaccessibleSecurityContext(ChangeStatusAction changeStatusAction)
        {
            if (changeStatusAction?.Entity == null)
                return false;

            // Changing a status writes to the entity, so it is tested against the Update
            // permission.
            return changeStatusAction.Entity.Security.IsAnyPrivate(
                CodeCruiser.Data.Contracts.Security.SecurityPermission.Update);
        }

        private static bool IsInaccessibleSecurityContext(ICustomAction customAction)
        {
            if (customAction?.Implementation == null)
                return false;

            // A custom action is tested against the Execute permission of its implementation, not
            // its service.
            return customAction.Implementation.Security.IsAnyPrivate(
                CodeCruiser.Data.Contracts.Security.SecurityPermission.Execute);
        }

        private bool IsKnownModuleEntity(IEntity entity)
        {
            var module = CurrentModule;
            if (module == null || entity == null)
                return false;

            // A match is either the same instance or a name equal when case is ignored; for
            // example, "Customer" matches "customer".
            return module.DataObjects.Any(candidate =>
                ReferenceEquals(candidate, entity)
                || string.Equals(candidate.Name, entity.Name, StringComparison.OrdinalIgnoreCase));
        }

        private bool IsKnownModuleWizard(IWizard wizard)
        {
            var module = CurrentModule;
            if (module == null || wizard == null)
                return false;

            // Wizards use the same matching rule: the same reference or a case-insensitive equal
            // name.
            return module.Wizards.Any(candidate =>
                ReferenceEquals(candidate, wizard)
                || string.Equals(candidate.Name, wizard.Name, StringComparison.OrdinalIgnoreCase));
        }
    }


    /// <summary>
    /// Validator for <see cref="Data.Screens.BlockRegion"/>
    /// </summary>
    public sealed class ErrorBlockRegionValidator : ErrorValidator<Data.Screens.BlockRegion>
    {
        /// <summary>
        /// Create a new <see cref="ErrorBlockRegionValidator"/>
        /// </summary>
        public ErrorBlockRegionValidator(ISolutionService solutionService) : base(solutionService)
        {
            RuleFor(blockRegion => blockRegion).Custom((blockRegion, context) =>
            {
                // Duplicate action names inside the region are checked with the inherited helper,
                // using the "action" label.
                ValidateDuplicateNames(blockRegion.Actions.Select(action => action.Name),
                    "action", context);

                // A region without a screen block is reported, independently of the duplicate-name
                // result.
                if (blockRegion.ScreenBlock == null)
                {
                    context.AddFailure("Screen block", "No screen block defined");
                }
            });
        }
    }
}
