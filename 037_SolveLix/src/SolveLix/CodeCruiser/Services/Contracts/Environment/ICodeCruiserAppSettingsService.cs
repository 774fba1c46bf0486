namespace SolveLix.CodeCruiser.Services.Contracts.Environment
{
    /// <summary>
    /// Exposes application settings that control editing in the tool; the single member is
    /// read-only.
    /// </summary>
    public interface ICodeCruiserAppSettingsService
    {
        /// <summary>
        /// Gets a value indicating whether edit system objects should be optional
        /// </summary>
        bool EditSystemObjects { get; }
    }
}
