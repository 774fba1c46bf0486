/*
 * Warning validator for DataObject, registered as an ICustomValidator. Any checks it runs come
 * from the WarningValidator<DataObject> base; this class only passes on the ISolutionService it
 * gets from the container.
 */
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Validation;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;

namespace SolveLix.CodeCruiser.Services.Validation.Warnings
{
    public class WarningDataObjectValidator : WarningValidator<DataObject>
    {
        public WarningDataObjectValidator(ISolutionService solutionService)
            : base(solutionService)
        {
        }
    }
}
