/*
 * Validates an EnumType. Besides the NameErrorValidator checks for Type and Filename, with an at
 * sign allowed in the name, it requires at least one value and no value named exactly like the
 * enum.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using SolveLix.CodeCruiser.Services.Validation.Properties;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    public sealed class ErrorEnumValidator
        : NameErrorValidator<EnumType>
    {
        public ErrorEnumValidator(ISolutionService solutionService)
            : base(solutionService, NameErrors.Type | NameErrors.Filename | NameErrors.AtSignAllowed)
        {
            this.RuleFor(enumType => enumType)
                .Must(enumType => enumType.Values.Any())
                .WithName(nameof(EnumType.Values))
                .WithMessage("No values defined");


            // Unlike the data query name check, names are compared as written, using C#'s ordinal,
            // case-sensitive string inequality, so a value that differs from the enum name only in
            // case passes.
            this.RuleFor(enumType => enumType)
                .Must(enumType => enumType.Values.All(value => enumType.Name != value.Name))
                .WithName(nameof(EnumType.Name))
                .WithMessage(ValidationMessageResources
                    .Enum_ValueNameIsTheSameAsEnumName);
        }
    }
}
