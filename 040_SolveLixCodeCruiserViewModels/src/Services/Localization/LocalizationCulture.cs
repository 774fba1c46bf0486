using System.Globalization;

namespace SolveLix.CodeCruiser.ViewModels.Services.Localization
{
    /// <summary>
    /// Defines a culture setting supported for localization.
    /// </summary>
    public sealed class LocalizationCulture
    {
        #region Static members

        /// <summary>
        ///     Gets the key for the culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns>Key for the culture.</returns>
        public static string GetKey(CultureInfo culture)
        {
            // The culture name serves as the key, for example "en-US"; GetCulture turns it back
            // into a culture.
            return culture.Name;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationCulture"/> class.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public LocalizationCulture(CultureInfo culture)
        {
            Culture = culture;
            Key = GetKey(culture);
            // For en-US this gives "en-US(English (United States))", with the display name in the
            // UI language.
            DisplayName = $"{culture.Name}({culture.DisplayName})";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the culture key..
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets the culture.
        /// </summary>
        public CultureInfo Culture { get; private set; }

        #endregion
    }
}
