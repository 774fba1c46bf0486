/*
 * Data type for reports: named "Report", serialized as "report", with no base type key.
 */
using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class ReportType : DataType
    {
        internal ReportType(System.Guid key) : base(key)
        {
            Name = "Report";
        }

        public override string Name { get; }

        public override string GetSerializationName(IDataTypeManager typeManager)
        {
            return "report";
        }
    }
}
