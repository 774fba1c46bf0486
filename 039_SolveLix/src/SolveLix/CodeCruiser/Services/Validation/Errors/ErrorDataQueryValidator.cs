/*
 * Validates a DataQuery with FluentValidation. Besides the Type and Filename name checks inherited
 * from NameErrorValidator, it requires a primary key and a primary entity found among the current
 * module's data objects. It also rejects any plain field whose name matches the query's own name,
 * and any field name that repeats.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using SolveLix.Common;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    public sealed class ErrorDataQueryValidator : NameErrorValidator<DataQuery>
    {
        public ErrorDataQueryValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type | NameErrors.Filename)
        {
            this.RuleFor(o => o)
                .Must(o => o.HasKey)
                .WithMessage("No primary key detected");

            this.RuleFor(o => o)
                .Must(o => solutionService.Value.Module.DataObjects
                    .Contains(o.PrimaryEntity))
                .WithMessage("Invalid primary entity");

            // Both names go through ToPascalCase before they are compared, so the check works on
            // the converted forms rather than the raw text.
            this.RuleFor(dataQuery => dataQuery)
                .Must(dataQuery => dataQuery.GetPlainFields()
                    .All(property => dataQuery
                        .Name.ToPascalCase()!=property.Name.ToPascalCase()))
                .WithName("Name")
                .WithMessage(ValidationMessageResources
                    .DataQuery_NamesAreTheSame);

            this.RuleFor(dataObject => dataObject)
                .Custom(ValidateDuplicateFields);
            
        }

        static void ValidateDuplicateFields(DataQuery dataQuery,
            ValidationContext<DataQuery> context)
        {
            var fieldNames = dataQuery.GetPlainFields()
                .Select(f => f.Name.ToPascalCase())
                .ToArray();

            for (var i = 0; i < fieldNames.Length; i++)
            {
                var fieldName = fieldNames[i];
                // Each name is looked up only among later entries, so a name at positions 0, 1 and
                // 2 gives two failures, from positions 0 and 1, and the last copy adds none.
                if (fieldNames.Skip(i + 1).Contains(fieldName))
                {
                    context.AddFailure(string.Format(
                        ValidationMessageResources
                        .DataQuery_DuplicateFieldNames, fieldName));
                }
            }
        }
    }
}
