namespace SolveLix.CodeCruiser.Services.Contracts.Validation
{
    /// <summary>
    /// Represents a single failure as a result of custom validation
    /// </summary>
    public interface ICustomValidationFailure
    {
        /// <summary>
        /// Property Name
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// Error Message
        /// </summary>
        string ErrorMessage { get; }
    }
}
