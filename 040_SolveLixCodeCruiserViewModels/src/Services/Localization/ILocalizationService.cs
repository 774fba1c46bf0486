/*
 * Exposes the available localization cultures, the default culture's key, and lookup of a
 * CultureInfo by key.
 */
using System.Collections.Generic;
using System.Globalization;

namespace SolveLix.CodeCruiser.ViewModels.Services.Localization
{
    public interface ILocalizationService
    {
        string DefaultCultureKey { get; }
        IEnumerable<LocalizationCulture> Cultures { get; }
        CultureInfo GetCulture(string key);
    }
}
