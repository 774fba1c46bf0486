namespace SolveLix.CodeCruiser.ViewModels.Build
{
    /// <summary>
    /// Summary of the validation run before a build. HasErrors and HasWarnings are expected to
    /// agree with ErrorsCount and WarningsCount being above zero.
    /// </summary>
    public interface IPreBuilderValidationLogicResult
    {

        /// <summary>
        /// Gets a value indicating whether the  report has errors.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has errors]; otherwise, <c>false</c>.
        /// </value>
        bool HasErrors { get; }

        /// <summary>
        /// Gets a value indicating whether the  report has warningss.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has warnings]; otherwise, <c>false</c>.
        /// </value>
        bool HasWarnings { get; }

        /// <summary>
        /// Gets the errors count.
        /// </summary>
        /// <value>
        /// The errors count.
        /// </value>
        int ErrorsCount { get; }

        /// <summary>
        /// Gets the warnings count.
        /// </summary>
        /// <value>
        /// The warnings count.
        /// </value>
        int WarningsCount { get; }
    }
}
