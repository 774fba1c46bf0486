/*
 * Builds language descriptions from culture data and gathers them into export data for a
 * controller named LanguageController.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using System.Globalization;

namespace SolveLix.CodeCruiser.Export.Data.Controllers
{
    public struct Language
    {
        /// <summary>
        /// An unknown culture name makes GetCultureInfo throw CultureNotFoundException.
        /// </summary>
        public Language(string cultureName) : this(CultureInfo.GetCultureInfo(cultureName))
        {
        }
        public Language(CultureInfo culture) : this()
        {
            // For en-US this gives ENU, with Locale set to en-US.
            Title = culture.ThreeLetterWindowsLanguageName;
            NativeDescription = culture.NativeName;
            Locale = culture.Name;
        }

        public string? Title { get; set; }
        public string? NativeDescription { get; set; }
        public string? Locale { get; set; }

        public override string ToString()
        {
            return $"DisplayName: {Title}, Locale: {Locale}";
        }
    }

    [SimpleManagedCodeExportImportFormat]
    public class LanguageControllerExport : NamedTextTransformExportData
    {
        /// <summary>
        /// The array is stored as passed and returned as the same reference, so changes to its
        /// entries show through Languages.
        /// </summary>
        private Language[] _languages;

        public LanguageControllerExport(params Language[] languages)
            : base($"LanguageController")
        {
            _languages = languages;
        }
        public Language[] Languages => _languages;
    }
}
