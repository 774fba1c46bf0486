/*
 * Builds the property descriptor set for MSSQL objects, fields, indexes and relations by
 * registering each MSSQLProperties entry with its value type in the constructor. Entries whose raw
 * values are SQL type indexes, data objects or field collections are registered with one of the
 * private static converters, which turn those values into strings.
 */
using System.Linq;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.MSSQL.Helper;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Properties;
using SolveLix.Database.ObjectProperties;

namespace SolveLix.Database.MSSQL.ObjectProperties
{
    public sealed class MSSQLPropertyDescriptors : ObjectPropertyDescriptors<MSSQLProperties, PropertyNames>
    {
        public MSSQLPropertyDescriptors()
        {
            Add<string>(MSSQLProperties.ObjectName);
            Add<string>(MSSQLProperties.Schema);
            Add<MSSQLDataObjectType>(MSSQLProperties.ObjectType);
            Add<string>(MSSQLProperties.ViewBody);

            Add<string>(MSSQLProperties.FieldName);
            Add<MSSQLFieldType>(MSSQLProperties.FieldType);
            Add<short>(MSSQLProperties.FieldSqlType, ConvertSqlType);
            Add<int>(MSSQLProperties.FieldLength);
            Add<bool>(MSSQLProperties.FieldNullable);
            Add<byte>(MSSQLProperties.FieldPrecision);
            Add<byte>(MSSQLProperties.FieldScale);
            Add<int>(MSSQLProperties.FieldIdentitySeed);
            Add<int>(MSSQLProperties.FieldIdentityIncrement);
            Add<string>(MSSQLProperties.FieldComputedBody);

            Add<string>(MSSQLProperties.FieldDefaultValue);

            Add<string>(MSSQLProperties.IndexName);
            Add<IFieldCollection>(MSSQLProperties.IndexFields, ConvertFields);

            Add<string>(MSSQLProperties.RelationName);
            Add<MSSQLDataObject>(MSSQLProperties.RelationChild, ConvertObject);
            Add<MSSQLDataObject>(MSSQLProperties.RelationParent, ConvertObject);
            Add<IFieldCollection>(MSSQLProperties.RelationChildFields, ConvertFields);
            Add<IFieldCollection>(MSSQLProperties.RelationParentFields, ConvertFields);
            Add<MSSQLRelationActionType>(MSSQLProperties.RelationOnDeleteAction);
            Add<MSSQLRelationActionType>(MSSQLProperties.RelationOnUpdateAction);
        }

        /// <summary>
        /// Resolves the index through the SQL Server type descriptor table and returns its script
        /// name, the same lookup MSSQLFieldSettings uses for its SqlType.
        /// </summary>
        private static string ConvertSqlType(short sqlType) => SQLServerHelper.Types.Descriptors.GetDescriptor(sqlType).ScriptName;

        /// <summary>
        /// A missing object yields null rather than throwing; otherwise the result is the full name
        /// from the object's settings.
        /// </summary>
        private static string ConvertObject(MSSQLDataObject obj) => obj?.Settings.FullName;

        /// <summary>
        /// Joins field names in collection order with a comma and a space, so fields Id and Code
        /// give "Id, Code"; a null collection gives null and an empty one gives an empty string.
        /// </summary>
        private static string ConvertFields(IFieldCollection fields) => fields == null ? null : string.Join(", ", fields.Fields.Select(f => f.Settings.Name));
    }
}
