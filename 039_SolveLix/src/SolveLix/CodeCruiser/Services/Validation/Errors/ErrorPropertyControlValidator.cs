/*
 * Reports errors for a PropertyControl bound to a member. A control without a member fails at
 * once. Otherwise the runtime kind of its Properties decides any further checks, and only combo
 * box properties get them. A combo box needs a suitable bound member and a data source. It also
 * needs value and display members that match solution fields, and an optional source filter whose
 * values must resolve against the wizard's links.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Services.Validation.Common;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// The <see cref="ErrorPropertyControlValidator"/> class. This class cannot be inherited.
    /// </summary>
    public sealed class ErrorPropertyControlValidator : ErrorValidator<PropertyControl>
    {
        public ErrorPropertyControlValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            RuleFor(propertyControl => propertyControl).Custom((propertyControl, context) =>
            {
                if (propertyControl.Member == null)
                {
                    context.AddFailure("Member", "No member specified");
                }
                else
                {
                    // Property kinds not listed match no case and get no checks beyond having a
                    // member.
                    switch (propertyControl.Properties)
                    {
                        case ComboBoxProperties comboBoxProperties:
                            ValidateCombobox(propertyControl, comboBoxProperties, context);
                            break;
                        // Currency, date-time, file uploader, link label and multi-line properties
                        // need nothing further.
                        case CurrencyEditorProperties _:
                        case DateTimeEditorProperties _:
                        case FileUploaderProperties _:
                        case LinkLabelProperties _:
                        case MultiLineProperties _:
                            break;
                    }
                }
            });
        }

        private void ValidateCombobox(PropertyControl propertyControl, ComboBoxProperties comboBoxProperties, ValidationContext<PropertyControl> context)
        {
            // Accepts a wizard parameter, a custom type property, or an entity field matching a
            // solution data source field. Anything else fails and returns early, so the source
            // checks are not reported for it.
            if (!(propertyControl.Member.Member is WizardParameter || propertyControl.Member.Member is CustomTypeProperty)
                && !(propertyControl.Member.Member is IEntityField entityField && SolutionDataSourceFields.Matches(entityField, false)))
            {
                context.AddFailure("Member", "No member specified");
                return;
            }
            // Without a source, the value member, display member and filter checks are skipped.
            if (comboBoxProperties.Source == null)
            {
                context.AddFailure("Data source", "No data source specified");
                return;
            }
            // Value and display members are checked independently, so both failures can be
            // reported together. A null member and one matching no solution field give the same
            // message.
            if (comboBoxProperties.ValueMember == null || !SolutionDataSourceFields.Matches(comboBoxProperties.ValueMember, false))
                context.AddFailure("Value member", "No value member specified");
            if (comboBoxProperties.DisplayMember == null || !SolutionDataSourceFields.Matches(comboBoxProperties.DisplayMember, false))
                context.AddFailure("Display member", "No display member specified");
            if (comboBoxProperties.HasSourceFilter)
            {
                // The owning wizard supplies the left members and right links that the filter may
                // refer to.
                var wizard = this.GetWizard(propertyControl);
                // Filter values are gathered into sets so each callback in the filter validation
                // below is a simple membership test.
                var memberLinks = new HashSet<string>(comboBoxProperties.GetLeftMembers(wizard).Select(l => l.FilterValue));
                var valueLinks = new HashSet<string>(comboBoxProperties.GetRightLinks(wizard).Select(l => l.FilterValue));
                // The stored filter is parsed from XML and validated against the two sets. A
                // single error is shown verbatim, and several are collapsed into one generic
                // message.
                if (!comboBoxProperties.SourceFilter.FromXmlString().Validate(v => memberLinks.Contains(v), v => valueLinks.Contains(v), out var errors))
                    context.AddFailure("Data source filter", errors.Length == 1 ? errors[0] : "Multiple errors occurred");
            }
        }
    }
}
