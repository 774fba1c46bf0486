/*
 * Validates a DataObject model with FluentValidation rules that the constructor registers on top
 * of the NameErrorValidator base, which is created with the Type and Filename flags. The fields
 * rule gates a chain of dependent rules: the primary-key check runs only after fields exist, and
 * the nullable-key check runs only after a key is found. The per-relation and
 * per-navigation-property rules use CascadeMode.Continue. One custom rule writes duplicate field
 * names, duplicate relations and colliding database column names into the shared validation
 * context.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Common;
using System.Linq;
using SolveLix.CodeCruiser.Data.Relations;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    public sealed class ErrorDataObjectValidator : NameErrorValidator<DataObject>
    {
        /// <summary>
        /// Every rule is registered here, once per validator instance; the solution service is only
        /// passed on to the base constructor.
        /// </summary>
        public ErrorDataObjectValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type | NameErrors.Filename)
        {
            // Ensure the Data Object has fields
            RuleFor(o => o)
                .Must(o => o.GetPlainFields().Any())
                .WithMessage("No fields defined")
                .DependentRules(DoesDataObjectContainPrimaryKey);

            // Ensure the Relations have a parent specified
            RuleForEach(o => o.Relations)
               .Cascade(CascadeMode.Continue)
               .Must(o => o.ParentEntity != null)
               .WithMessage(DisplayResources.ParentEntityShouldBeSpecified);

            // Ensure the Relations have a child specified
            RuleForEach(o => o.Relations)
                .Cascade(CascadeMode.Continue)
                .Must(o => o.ChildEntity != null)
                .WithMessage(DisplayResources.ChildEntityShouldBeSpecified);

            // Ensure the Relations have a NavigationToParentProperty specified
            RuleForEach(o => o.Relations)
                .Cascade(CascadeMode.Continue)
                .Must(o => o.NavigationToParentProperty != null)
                .WithMessage((c, relation) => string.Format(DisplayResources.NavToParentPropertyShouldBeSpecified, relation.Name));

            // Ensure that the NavigationDataObjectProperty have a valid relation
            RuleForEach(o => o.GetNavigationProperties())
                .Cascade(CascadeMode.Continue)
                .Must(p => p.Relation != null)
                .WithName("NavigationProperties")
                .WithMessage((c, p) => string.Format(DisplayResources.NavPropertyWithoutRelation, p.Name));


            // Ensure that there is no Field with the same name as the parent Entity
            RuleFor(dataObject => dataObject)
               .Must(dataObject => dataObject.GetPlainFields().All(property => dataObject.Name != property.Name))
               .WithName("Name")
               .WithMessage(ValidationMessageResources.DataObject_FieldNameIsTheSameAsEntityName);

            // Ensure that the no Relations reference fields with the same name as the parent Entity
            RuleFor(dataObject => dataObject)
               .Must(dataObject => dataObject.Relations.All(relation => relation.NavigationToParentProperty?.Name == null || dataObject.Name != relation.NavigationToParentProperty.Name))
               .WithName("Name")
               .WithMessage(ValidationMessageResources.DataObject_RelationFieldNameIsTheSameAsEntityName);

            // Ensure that the generated database column names for the fields do not collide
            RuleFor(dataObject => dataObject)
                .Custom((dataObject, context) =>
                {
                    // All three checks add to the same context, so a single DataObject can report
                    // several duplicate problems in one validation pass.
                    ValidateDuplicateFields(dataObject, context);
                    ValidateDuplicateRelations(dataObject, context);

                    // Each plain field's database mapping is resolved against the data object's
                    // own mapping to get the column name; a null FieldName is passed on as an
                    // empty string.
                    ValidateDuplicateNames(
                        dataObject.GetPlainFields()
                            .OfType<PlainDataObjectProperty>()
                            .Select(f => f.DatabaseMapping.GetDbObject(dataObject.DatabaseMapping))
                            .Select(db => db.FieldName ?? ""),
                        "database table column", context);
                });
        }

        /// <summary>
        /// Builds one list of plain field names converted to PascalCase, followed by the names of
        /// the relations' parent navigation properties. Navigation names are added unchanged, so a
        /// field named "customer" becomes "Customer" and collides with a navigation named
        /// "Customer".
        /// </summary>
        private static void ValidateDuplicateFields(DataObject dataObject, ValidationContext<DataObject> context)
        {
            var fieldNames = new System.Collections.Generic.List<string>();
            fieldNames.AddRange(dataObject.GetPlainFields().Select(field => field.Name.ToPascalCase()));
            fieldNames.AddRange(
                dataObject
                    .Relations
                    .Where(relation => relation.NavigationToParentProperty != null)
                    .Select(relation => relation.NavigationToParentProperty.Name));

            var array = fieldNames.ToArray();
            for (var i = 0; i < array.Length; ++i)
            {
                var name = array[i];
                // Each entry is compared only with the entries after it. For
                // ["Id","Name","Name","Name"], indices 1 and 2 both match, so a name that occurs
                // three times produces two identical failures.
                var rest = array.Skip(i + 1);
                if (rest.Contains(name))
                {
                    // The failure is attached to the "Name" property and not to the individual
                    // field.
                    context.AddFailure("Name", string.Format(ValidationMessageResources.DataObject_DuplicateFieldNames, name));
                }
            }
        }

        /// <summary>
        /// Relations whose EquitableRelation wrappers compare equal fall into one group. Each group
        /// with more than one member produces a single failure, formatted with that group's key
        /// relation.
        /// </summary>
        private static void ValidateDuplicateRelations(DataObject dataObject, ValidationContext<DataObject> context)
        {
            var duplicateRelations = dataObject
                .Relations
                .GroupBy(relation => new EquitableRelation(relation))
                .Where(groupedRelations => groupedRelations.Count() > 1)
                .Select(duplicateRelation => duplicateRelation.Key.Relation);

            foreach (var relation in duplicateRelations)
            {
                // This failure is added without a property name, unlike the duplicate field
                // failures.
                context.AddFailure(string.Format(ValidationMessageResources.DataObject_DuplicateRelation, relation));
            }
        }

        /// <summary>
        /// This is registered only as a dependent of the fields rule, so it runs only when
        /// GetPlainFields returns at least one field. It chains the key-definition check in the
        /// same way.
        /// </summary>
        private void DoesDataObjectContainPrimaryKey()
        {
            RuleFor(o => o).Must(o => o.HasKey)
                .WithMessage("No primary key detected")
                .DependentRules(IsPrimaryKeyDefinedCorrectly);
        }

        /// <summary>
        /// Fails when any key field's database mapping is Nullable. A key with no fields passes,
        /// because All returns true on an empty sequence.
        /// </summary>
        private void IsPrimaryKeyDefinedCorrectly()
        {
            RuleFor(o => o).
                Must(o => o.Key.Fields.All(f => !f.DatabaseMapping.Nullable))
                .WithMessage("Primary key cannot contain a nullable component");
        }

        /// <summary>
        /// Runs the same three checks as the constructor's custom rule, in the same order, writing
        /// into the context it is given.
        /// </summary>
        private void ValidatingDataObject(DataObject dataObject, ValidationContext<DataObject> context)
        {
            ValidateDuplicateFields(dataObject, context);
            ValidateDuplicateRelations(dataObject, context);

            ValidateDuplicateNames(
                dataObject.GetPlainFields()
                    .OfType<PlainDataObjectProperty>()
                    .Select(f => f.DatabaseMapping.GetDbObject(dataObject.DatabaseMapping))
                    .Select(db => db.FieldName ?? ""),
                "database table column", context);
        }
    }
}
