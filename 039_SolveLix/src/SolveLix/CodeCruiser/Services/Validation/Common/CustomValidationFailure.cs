/*
 * Read-only pair of a property name and an error message, describing one failed validation rule.
 */
using System.Diagnostics;
using SolveLix.CodeCruiser.Services.Contracts.Validation;

namespace SolveLix.CodeCruiser.Services.Validation.Common
{
    [DebuggerDisplay("{PropertyName} - {ErrorMessage}")]
    internal sealed class CustomValidationFailure : ICustomValidationFailure
    {
        /// <summary>
        /// Both values are stored as given; null or empty strings are not rejected here.
        /// </summary>
        public CustomValidationFailure(string propertyName, string errorMessage)
        {
            PropertyName = propertyName;
            ErrorMessage = errorMessage;
        }



        public string PropertyName { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
