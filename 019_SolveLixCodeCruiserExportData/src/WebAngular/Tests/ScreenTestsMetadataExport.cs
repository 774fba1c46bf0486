/*
 * Exports each screen's name and display name as JSON under the name "screenTestsMetadata".
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Tests
{
    [JsonExportImportFormat]
    public sealed class ScreenTestsMetadataExport : NamedTextTransformExportData
    {
        /// <summary>
        /// The nested Screen class hides the model's Screen type, so the parameter has to name that
        /// type in full.
        /// </summary>
        public ScreenTestsMetadataExport(IReadOnlyList<SolveLix.CodeCruiser.Data.Screens.Screen> exportScreens)
            : base("screenTestsMetadata")
        {
            // Builds a copy that keeps only two fields per screen. A null argument makes Select
            // throw.
            this.Screens = exportScreens.Select(s => new Screen { Name = s.Name, DisplayName = s.DisplayName }).ToList();
        }

        public sealed class Screen
        {
            public string Name { get; set; }
            public string DisplayName { get; set; }
        }

        public IList<Screen> Screens { get; set; }
    }
}
