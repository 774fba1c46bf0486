using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>
    /// A table of the test-data schema: the entity it fills and its foreign-key links.
    /// </summary>
    public sealed class TestDataSchemaTable
    {
        public string Entity { get; set; } = string.Empty;

        public List<TestDataSchemaReference> References { get; set; } = new List<TestDataSchemaReference>();
    }
}
