/*
 * Validates an external-source data object with FluentValidation rules, on top of the type and
 * file-name checks passed to the base validator. The rules cover having plain fields and a key,
 * complete relations and navigation properties, names that clash with the object's own name, and
 * duplicate field or relation names. Each rule reports its own failures, and the last two checks
 * add failures straight into the validation context.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Common;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    public sealed class ErrorExternalSourceDataObjectValidator : NameErrorValidator<ExternalSourceDataObject>
    {
        public ErrorExternalSourceDataObjectValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type | NameErrors.Filename)
        {
            // The key check is nested as a dependent rule, so an object with no plain fields gets
            // only "No fields defined", not a second key failure.
            RuleFor(o => o)
                .Must(o => o.GetPlainFields().Any())
                .WithMessage("No fields defined")
                .DependentRules(() =>
                {
                    RuleFor(o => o)
                        .Must(o => o.HasKey)
                        .WithMessage("No primary key detected");
                });

            RuleForEach(o => o.Relations)
                .Cascade(CascadeMode.Stop)
                .Must(o => o.ParentEntity != null).WithMessage(DisplayResources.ParentEntityShouldBeSpecified);

            RuleForEach(o => o.Relations)
                .Cascade(CascadeMode.Stop)
                .Must(o => o.ChildEntity != null).WithMessage(DisplayResources.ChildEntityShouldBeSpecified);

            // The message is built per failing relation so it can include that relation's name.
            RuleForEach(o => o.Relations)
                .Cascade(CascadeMode.Stop)
                .Must(o => o.NavigationToParentProperty != null)
                .WithMessage((ExternalSourceDataObject _, Relation relation) => string.Format(DisplayResources.NavToParentPropertyShouldBeSpecified, relation.Name));

            RuleForEach(o => o.NavigationProperties)
                .Cascade(CascadeMode.Stop)
                .Must(p => p.Relation != null)
                .WithMessage((ExternalSourceDataObject _, NavigationDataObjectProperty p) => string.Format(DisplayResources.NavPropertyWithoutRelation, p.Name));

            // The comparison is exact and case-sensitive, and each clash is reported under the
            // property name "Name".
            RuleFor(dataObject => dataObject)
                .Must(dataObject => dataObject.GetPlainFields().All(property => dataObject.Name != property.Name))
                .WithName("Name")
                .WithMessage(ValidationMessageResources.DataObject_FieldNameIsTheSameAsEntityName);

            // Relations without a parent navigation property are skipped here; the rule above
            // reports them.
            RuleFor(dataObject => dataObject)
                .Must(dataObject => dataObject.Relations.All(relation => relation.NavigationToParentProperty == null || dataObject.Name != relation.NavigationToParentProperty.Name))
                .WithName("Name")
                .WithMessage(ValidationMessageResources.DataObject_RelationFieldNameIsTheSameAsEntityName);

            RuleFor(dataObject => dataObject)
                .Custom((dataObject, context) =>
                {
                    ValidateDuplicateFields(dataObject, context);
                    ValidateDuplicateRelations(dataObject, context);
                });
        }

        /// <summary>
        /// Field names are PascalCased before comparing, but parent navigation names are taken as
        /// they are. For example, fields "id" and "Id" both become "Id" and clash.
        /// </summary>
        private static void ValidateDuplicateFields(IDataObject dataObject, ValidationContext<ExternalSourceDataObject> context)
        {
            var allFieldsInTheDataObject = new List<string>();
            allFieldsInTheDataObject.AddRange(dataObject.GetFields().Select(field => field.Name.ToPascalCase()));
            allFieldsInTheDataObject.AddRange(dataObject.Relations
                .Where(relation => relation.NavigationToParentProperty != null)
                .Select(relation => relation.NavigationToParentProperty.Name));

            var allFields = allFieldsInTheDataObject.ToArray();

            for (var i = 0; i < allFields.Length; i++)
            {
                var name = allFields[i];

                // Each name is compared only with the names after it, so a name that appears n
                // times gives n-1 failures. For example, ["A","A","A"] reports at indexes 0 and 1
                // but not at 2.
                if (allFields.Skip(i + 1).Contains(name))
                {
                    context.AddFailure("Name", string.Format(ValidationMessageResources.DataObject_DuplicateFieldNames, name));
                }
            }
        }

        private static void ValidateDuplicateRelations(IDataObject dataObject, ValidationContext<ExternalSourceDataObject> context)
        {
            // Relations are grouped by the equality that EquitableRelation defines, and each group
            // with more than one member is reported once, using the relation held by the group's
            // key.
            var duplicateRelations = dataObject.Relations
                .GroupBy(relation => new EquitableRelation(relation))
                .Where(groupedRelations => groupedRelations.Count() > 1)
                .Select(duplicateRelation => duplicateRelation.Key.Relation);

            foreach (var relation in duplicateRelations)
            {
                // This failure has no property name, unlike the field-name failures.
                context.AddFailure(string.Format(ValidationMessageResources.DataObject_DuplicateRelation, relation));
            }
        }
    }
}
