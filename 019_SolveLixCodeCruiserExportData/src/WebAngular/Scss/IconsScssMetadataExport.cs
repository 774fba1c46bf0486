/*
 * Passes the icon names to an SCSS template whose base name is fixed to "icons".
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;


namespace SolveLix.CodeCruiser.Export.Data.WebAngular.Scss
{
    [ScssExportImportFormat]
    public class IconsScssMetadataExport : NamedTextTransformExportData
    {
        public IconsScssMetadataExport(List<string> name)
            : base("icons")
        {
            // Names holds the caller's list itself, not a copy, and has a public setter, so it can
            // be changed after construction.
            Names = name;
        }

        public IList<string> Names { get; set; }
    }
}
