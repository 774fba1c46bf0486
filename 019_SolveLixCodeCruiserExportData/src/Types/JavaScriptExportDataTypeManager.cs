/*
 * Type manager for JavaScript output that names every handle with an empty string and yields no
 * namespaces, so GetUsings returns nothing for any consumer.
 */
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    public sealed class JavaScriptExportDataTypeManager : ExportDataTypeManager
    {
        public JavaScriptExportDataTypeManager(IDataTypeManager manager) : base(manager)
        {
        }

        public override string GetTypeCodeName(DataTypeHandle handle)
        {
            return string.Empty;
        }

        protected override IEnumerable<string> GetUsing(DataTypeHandle dataTypeHandle)
        {
            yield break;
        }
    }
}
