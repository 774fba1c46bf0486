using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>
    /// Names a foreign-key link from a table's Field to the referenced Entity. Both default to
    /// empty strings rather than null, so a JSON document missing either property still
    /// deserializes with non-null values.
    /// </summary>
    public sealed class TestDataSchemaReference
    {
        /// <summary>
        /// Gets or sets the field name for a foreign key constraint.
        /// </summary>
        public string Field { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the referenced entity name.
        /// </summary>
        public string Entity { get; set; } = string.Empty;
    }

    /// <summary>
    /// Describes the schema used to generate test data.
    /// </summary>
    public sealed class TestDataSchema
    {
        /// <summary>
        /// Gets or sets the number of rows to generate for each entity.
        /// </summary>
        public int RowsPerEntity { get; set; }

        /// <summary>
        /// The name of the application.
        /// </summary>
        public string ApplicationName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the display name of the application.
        /// </summary>
        public string ApplicationDisplayName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the description of the application.
        /// </summary>
        public string ApplicationDescription { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a string specifying the culture for localized test data.
        /// </summary>
        public string Culture { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a list of test data schema tables.
        /// </summary>
        public List<TestDataSchemaTable> Tables { get; set; } = new List<TestDataSchemaTable>();
    }
}
