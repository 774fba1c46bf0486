using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    /// <summary>
    /// Oracle index; only the object key is loaded.
    /// </summary>
    public sealed class OracleDataObjectIndex : DatabaseDataObjectIndex<OracleDataObjectIndexSettings, OracleDataObject, OracleField>
    {
        public OracleDataObjectIndex(params OracleField[] fields)
            : base(fields)
        {
        }

        public OracleDataObjectIndex(OracleDataObjectIndexSettings settings, params OracleField[] fields)
            : base(settings, fields)
        {
        }

        /// <summary>
        /// Index id within its object in the loaded catalog.
        /// </summary>
        public int IndexId { get; set; }
    }
}
