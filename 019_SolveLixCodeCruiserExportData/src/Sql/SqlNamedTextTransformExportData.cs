/*
 * Serves as the base for SQL file exports and routes each export through the SQL platform rather
 * than the general one.
 */
using System.IO;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>Base class type for SQL-related file export data.</summary>
    public abstract class SqlNamedTextTransformExportData : NamedTextTransformExportData
    {
        #region Constructors

        /// <summary>Creates <see cref="SqlNamedTextTransformExportData"/> instances.</summary>
        protected SqlNamedTextTransformExportData(string name) : base(name)
        {
        }

        #endregion

        #region Public Methods

        public override void Export(Stream stream, ITransformationContext context, IPlatform platform, IPlatform sqlPlatform)
        {
            // The platform argument is not used; only sqlPlatform reaches the base Export overload
            // that takes a single platform, so the output is rendered for the database target.
            base.Export(stream, context, sqlPlatform);
        }

        #endregion
    }
}
