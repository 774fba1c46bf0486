/*
 * Holds the SQL platform for a named text transform whose base name is "build.db"; the object only
 * stores the platform given at construction and exposes it read-only as SQLPlatform.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.MSBuild
{
    /// <summary>
    /// Exports build.db properties file.
    /// </summary>
    [MSBuildPropsExportImportFormat]
    public sealed class BuildDbProps : NamedTextTransformExportData
    {
        private readonly ISqlPlatform _sqlPlatform;

        public BuildDbProps(ISqlPlatform _sqlPlatform)
            : base("build.db")
        {
            // The parameter has the same name as the field, so the this. qualifier is what makes
            // the assignment reach the field.
            this._sqlPlatform = _sqlPlatform;
        }
        
        public ISqlPlatform SQLPlatform => _sqlPlatform;
    }
}
