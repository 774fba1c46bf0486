/*
 * Adapts an Oracle-specific field mapping to the shared property export contract, reading every
 * value from the base class's DatabaseMapping, which is typed here as OracleFieldSettings. The
 * Unicode flag, length, precision and scale pass through unchanged, nulls included, while the
 * generated option is derived from the Oracle field type.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.Database.Objects;
using SolveLix.Database.Oracle.Objects;
using System;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    /// <summary>
    ///     An ORACLE Specific implementation of <see cref="IDataObjectPropertyDatabaseMappingExport" />
    /// </summary>
    internal sealed class OracleDataObjectPropertyDatabaseMappingExport : DataObjectPropertyDatabaseMappingExport<OracleFieldSettings>
    {
        public OracleDataObjectPropertyDatabaseMappingExport(IPlainDataObjectPropertyDatabaseMapped data, string entityClassName)
            : base(data, entityClassName)
        {
        }

        public override bool IsUnicode => DatabaseMapping.IsUnicode;

        public override int? Length => DatabaseMapping.Length;

        public override DatabaseGeneratedOption DatabaseGenerated
        {
            get
            {
                // Identity yields Identity only when the base check on the property's data type
                // agrees, and None otherwise; any enum value outside the three handled cases
                // throws ArgumentOutOfRangeException.
                switch (DatabaseMapping.Type)
                {
                    case OracleFieldType.Regular:
                        return DatabaseGeneratedOption.None;

                    case OracleFieldType.Identity:
                        return SupportsIdentityGenerationDataType() ? DatabaseGeneratedOption.Identity : DatabaseGeneratedOption.None;

                    case OracleFieldType.Computed:
                        return DatabaseGeneratedOption.Computed;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public override byte? Precision => DatabaseMapping.Precision;

        public override sbyte? Scale => DatabaseMapping.Scale;
    }
}
