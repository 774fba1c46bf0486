/*
 * Exposes a PostgreSQL column's export mapping by reading the base class's DatabaseMapping, typed
 * as PostgreSQLFieldSettings. Unicode, length, precision and scale are passed through unchanged.
 * The database generation option is derived from the PostgreSQL field type.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.Database.Objects;
using SolveLix.Database.PostgreSQL.Objects;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{

    internal sealed class PostgreSQLDataObjectPropertyDatabaseMappingExport : DataObjectPropertyDatabaseMappingExport<PostgreSQLFieldSettings>
    {
        /// <summary>
        /// Only forwards the mapped property and entity class name to the base class, which holds
        /// the settings read below.
        /// </summary>
        public PostgreSQLDataObjectPropertyDatabaseMappingExport(IPlainDataObjectPropertyDatabaseMapped data,
            string entityClassName) : base(data, entityClassName)
        {
        }

        public override bool IsUnicode => this.DatabaseMapping.IsUnicode;

        public override int? Length => this.DatabaseMapping.Length;

        public override DatabaseGeneratedOption DatabaseGenerated
        {
            get
            {
                // Regular becomes None, Identity becomes Identity when the data type supports it,
                // and Computed becomes Computed.
                switch (this.DatabaseMapping.Type)
                {
                    case PostgreSQLFieldType.Regular:
                        return DatabaseGeneratedOption.None;
                    case PostgreSQLFieldType.Identity:
                        // An identity setting on a data type that cannot be identity-generated
                        // falls back to None instead of failing the export.
                        return this.SupportsIdentityGenerationDataType()
                            ? DatabaseGeneratedOption.Identity
                            : DatabaseGeneratedOption.None;
                    case PostgreSQLFieldType.Computed:
                        return DatabaseGeneratedOption.Computed;
                    default:
                        // Any field type value without a case here throws during export rather
                        // than mapping silently.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public override byte? Precision => this.DatabaseMapping.Precision;
        
        /// <summary>
        /// Scale is read as a signed byte, while Precision is unsigned.
        /// </summary>
        public override sbyte? Scale => this.DatabaseMapping.Scale;
    }
}
