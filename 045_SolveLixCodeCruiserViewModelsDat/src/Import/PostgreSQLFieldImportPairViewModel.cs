using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import
{
    /// <summary>
    /// A PostgreSQL field pair.
    /// </summary>
    sealed class PostgreSQLFieldImportPairViewModel : PostgreSQLImportPairViewModel<PostgreSQLField>
    {
        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        /// <param name="pair">The actual pair..</param>
        public PostgreSQLFieldImportPairViewModel(ImportPairViewModel parent, IImportPair pair) : base(parent, pair)
        {
        }

        /// <summary>
        /// Returns the image name for the passed object,
        /// </summary>
        /// <param name="obj">The object to get it for.</param>
        /// <returns>The image.</returns>
        protected override string GetImage(PostgreSQLField obj)
        {
            // Identity and Computed columns get their own icons; every other field type, including
            // any added later, falls back to the plain column icon.
            switch (obj.Settings.Type)
            {
                case PostgreSQLFieldType.Identity:
                    return "column-identity";
                case PostgreSQLFieldType.Computed:
                    return "column-computed";
                default:
                    return "column";
            }
        }

        /// <inheritdoc />
        protected override string GetImageResName(PostgreSQLField obj)
        {
            // Keep this switch in step with GetImage so each field type maps to the matching image
            // name and resource name.
            switch (obj.Settings.Type)
            {
                case PostgreSQLFieldType.Identity:
                    return "ColumnIdentity";
                case PostgreSQLFieldType.Computed:
                    return "ColumnComputed";
                default:
                    return "Column";
            }
        }
    }
}
