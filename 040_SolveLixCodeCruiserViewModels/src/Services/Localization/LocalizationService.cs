using System.Globalization;

namespace SolveLix.CodeCruiser.ViewModels.Services.Localization
{
    /// <summary>
    /// Представляет сервис локализации.
    /// </summary>
    public sealed class LocalizationService : ILocalizationService
    {
        /// <summary>
        ///     Gets the key of the default culture.
        /// </summary>
        public string DefaultCultureKey => LocalizationCulture.GetKey(CultureInfo.CurrentCulture);

        /// <summary>
        ///     Gets the available cultures.
        /// </summary>
        public IEnumerable<LocalizationCulture> Cultures => CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(c => new LocalizationCulture(c));

        /// <summary>
        /// Gets the culture with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The culture.</returns>
        public CultureInfo? GetCulture(string? key)
        {
            // Null or empty gives null, while an unknown name throws CultureNotFoundException; the
            // result comes from a shared cache and is read-only.
            return string.IsNullOrEmpty(key) ? null : CultureInfo.GetCultureInfo(key);
        }
    }
}
