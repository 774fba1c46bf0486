using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.Validation
{
    /// <summary>
    /// Outcome of custom validation. Errors only carry meaning when IsValid is false, so check
    /// IsValid before reading the failures.
    /// </summary>
    public interface ICustomValidationResult
    {
        /// <summary>
        /// Indicates whether validation was successful
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// A Collection failures as a result of validation.
        /// Only applicable if IsValid is false
        /// </summary>
        IReadOnlyList<ICustomValidationFailure> Errors { get; }
    }
}
