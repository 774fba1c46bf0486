namespace SolveLix.CodeCruiser.ViewModels.Data
{
    /// <summary>
    /// Describes the kind of solution update to perform.
    /// </summary>
    public enum SolutionUpdateKind
    {
        /// <summary>
        /// Performs a full solution reload.
        /// </summary>
        Full,

        /// <summary>
        /// Updates only changed modules without a full reload.
        /// </summary>
        LightModuleRefresh,
    }
}
