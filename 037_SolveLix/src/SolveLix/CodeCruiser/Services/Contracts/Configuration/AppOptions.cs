namespace SolveLix.CodeCruiser.Services.Contracts.Configuration
{
    /// <summary>
    /// Application options read from the appsettings file.
    /// </summary>
    public sealed class AppOptions
    {
        /// <summary>
        /// Whether system objects may be edited and imported like user objects.
        /// </summary>
        public bool EditSystemObjects { get; set; }

        /// <summary>
        /// Whether dialogs show icons.
        /// </summary>
        public bool ShowIcons { get; set; } = true;
    }
}
