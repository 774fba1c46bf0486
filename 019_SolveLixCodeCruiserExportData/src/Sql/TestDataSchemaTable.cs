using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>
    /// A table of the test-data schema: the entity it fills, how many rows, its fields with their
    /// data type names, and its foreign-key links.
    /// </summary>
    public sealed class TestDataSchemaTable
    {
        public string Entity { get; set; } = string.Empty;

        public int Rows { get; set; }

        public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();

        public List<TestDataSchemaReference> References { get; set; } = new List<TestDataSchemaReference>();
    }
}
