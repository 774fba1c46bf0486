using System.Diagnostics;

namespace SolveLix.CodeCruiser.Services.Contracts.Validation
{
    /// <summary>
    /// Immutable pair of the property name and the message of one failed check.
    /// </summary>
    [DebuggerDisplay("{PropertyName} - {ErrorMessage}")]
    public sealed class CustomValidationFailure : ICustomValidationFailure
    {
        public CustomValidationFailure(string propertyName, string errorMessage)
        {
            PropertyName = propertyName;
            ErrorMessage = errorMessage;
        }

        public string PropertyName { get; }

        public string ErrorMessage { get; }
    }
}
