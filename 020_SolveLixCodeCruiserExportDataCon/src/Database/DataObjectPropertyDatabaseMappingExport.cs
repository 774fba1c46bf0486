/*
 * Base for per-property column mapping exports, where T is the concrete field-settings type.
 * Subclasses supply precision, scale, length, unicode and generation settings. The base derives
 * the column name, nullability and a collision-free member name from the mapped property.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Database
{
    public abstract class DataObjectPropertyDatabaseMappingExport<T> : IDataObjectPropertyDatabaseMappingExport
        where T : IDatabaseFieldSettings
    {
        protected DataObjectPropertyDatabaseMappingExport(IPlainDataObjectPropertyDatabaseMapped data, string entityClassName)
        {
            Data = data;
            // The mapping is cast to T, so a non-null mapping of another settings type throws
            // InvalidCastException here.
            DatabaseMapping = (T)Data.DatabaseMapping;
            EntityClassName = entityClassName ?? string.Empty;
        }

        protected IPlainDataObjectPropertyDatabaseMapped Data { get; set; }

        protected T DatabaseMapping { get; set; }

        public Guid DataTypeKey => Data.DataTypeKey;
        public DataTypeHandle GetDataType(IDataTypeManager manager) => Data.GetDataType(manager);
        public string EntityClassName { get; }

        // Avoid reserved-name conflicts in generated entity metadata properties,
        // e.g. `object.Object` is illegal in C# because the member name equals the type name.
        public string CodeName => string.Equals(Data.CodeName, EntityClassName, StringComparison.Ordinal)
            ? Data.CodeName + "Value"
            : Data.CodeName;

        /// <summary>
        /// Reads the name straight from the property's mapping, with no fallback to the code name.
        /// </summary>
        public virtual string ColumnName => Data.DatabaseMapping.Name;

        public virtual bool IsRequired => !Data.DatabaseMapping.Nullable;

        public abstract byte? Precision { get; }

        public abstract sbyte? Scale { get; }

        /// <summary>
        /// Both values are required; a precision without a scale reports no precision.
        /// </summary>
        public virtual bool HasPrecision => Precision.HasValue && Scale.HasValue;

        public abstract bool IsUnicode { get; }

        public abstract int? Length { get; }

        public virtual bool HasLength => Length.HasValue;

        public abstract DatabaseGeneratedOption DatabaseGenerated { get; }

        /// <summary>
        /// True only for the short, int and long data types.
        /// </summary>
        protected bool SupportsIdentityGenerationDataType()
        {
            return DataTypeKey == DataTypeGuids.Short
                || DataTypeKey == DataTypeGuids.Int
                || DataTypeKey == DataTypeGuids.Long;
        }
    }
}
