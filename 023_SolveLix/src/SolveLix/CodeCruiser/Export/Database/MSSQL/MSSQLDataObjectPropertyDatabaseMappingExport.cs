/*
 * Wraps a database-mapped data-object property for export when its mapping settings are
 * MSSQLFieldSettings. The Unicode flag, length, precision and scale come straight from those
 * settings, and the MSSQL field type is turned into a DatabaseGeneratedOption.
 * MSSQLMappingManager.CreateProperty creates one of these for each property.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.Database.MSSQL.Objects;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    internal sealed class MSSQLDataObjectPropertyDatabaseMappingExport : DataObjectPropertyDatabaseMappingExport<MSSQLFieldSettings>
    {
        public MSSQLDataObjectPropertyDatabaseMappingExport(IPlainDataObjectPropertyDatabaseMapped data, string entityClassName) : base(data, entityClassName)
        {
        }

        public override bool IsUnicode => DatabaseMapping.IsUnicode;

        public override int? Length => DatabaseMapping.Length;

        /// <summary>
        /// Identity gives Identity only when the base class's SupportsIdentityGenerationDataType
        /// accepts the property's data type, and None otherwise. Any field type other than the
        /// three listed throws ArgumentOutOfRangeException.
        /// </summary>
        public override DatabaseGeneratedOption DatabaseGenerated
        {
            get
            {
                switch (DatabaseMapping.Type)
                {
                    case MSSQLFieldType.Regular:
                        return DatabaseGeneratedOption.None;

                    case MSSQLFieldType.Identity:
                        return SupportsIdentityGenerationDataType() ? DatabaseGeneratedOption.Identity : DatabaseGeneratedOption.None;

                    case MSSQLFieldType.Computed:
                        return DatabaseGeneratedOption.Computed;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public override byte? Precision => DatabaseMapping.Precision;

        /// <summary>
        /// The nullable cast keeps a missing scale as null, so it is not turned into zero.
        /// </summary>
        public override sbyte? Scale => (sbyte?) (DatabaseMapping.Scale);
    }
}
