namespace SolveLix.CodeCruiser.Services.Contracts.Configuration
{
    /// <summary>
    /// Writes the user's AI choices into the user settings file, beside what it already holds.
    /// </summary>
    public interface IAiSettingsStore
    {
        /// <summary>
        /// The chosen model and the models enabled in the picker.
        /// </summary>
        void SaveModels(AiServiceOptions options);
    }
}
