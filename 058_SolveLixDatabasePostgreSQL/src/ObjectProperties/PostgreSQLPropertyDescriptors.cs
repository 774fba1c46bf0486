/*
 * Registers the property descriptors shown for PostgreSQL objects, fields, indexes and relations.
 * It attaches converters to the entries whose raw values must become display strings. An SQL type
 * is looked up in the shared type descriptor table and replaced by its script name. A related
 * object becomes its full name, and a field collection becomes a comma-separated list of field
 * names.
 */
using System.Linq;
using SolveLix.Database.ObjectProperties;
using SolveLix.Database.PostgreSQL.Helper;
using SolveLix.Database.PostgreSQL.Properties;

namespace SolveLix.Database.PostgreSQL.ObjectProperties
{
    /// <summary>
    /// Descriptors for properties
    /// </summary>
    public sealed class PostgreSQLPropertyDescriptors : ObjectPropertyDescriptors<PostgreSQLProperties, PropertyNames>
    {
        #region constructor
        public PostgreSQLPropertyDescriptors()
        {
            Add(PostgreSQLProperties.ObjectName);
            Add(PostgreSQLProperties.Schema);
            Add(PostgreSQLProperties.ObjectType);
            Add(PostgreSQLProperties.ViewBody);

            Add(PostgreSQLProperties.FieldName);
            Add(PostgreSQLProperties.FieldType);
            // The type descriptor table behind ConvertSqlType is built lazily by
            // PostgreSQLHelper.Types on its first lookup.
            Add(PostgreSQLProperties.FieldSqlType, ConvertSqlType);
            Add(PostgreSQLProperties.FieldLength);
            Add(PostgreSQLProperties.FieldNullable);
            Add(PostgreSQLProperties.FieldPrecision);
            Add(PostgreSQLProperties.FieldScale);
            Add(PostgreSQLProperties.FieldIdentitySeed);
            Add(PostgreSQLProperties.FieldIdentityIncrement);
            Add(PostgreSQLProperties.FieldComputedBody);
            Add(PostgreSQLProperties.FieldDefaultValue);

            Add(PostgreSQLProperties.IndexName);
            Add(PostgreSQLProperties.IndexFields, ConvertFields);

            Add(PostgreSQLProperties.RelationName);
            Add(PostgreSQLProperties.RelationChild, ConvertObject);
            Add(PostgreSQLProperties.RelationParent, ConvertObject);
            Add(PostgreSQLProperties.RelationChildFields, ConvertFields);
            Add(PostgreSQLProperties.RelationParentFields, ConvertFields);
            Add(PostgreSQLProperties.RelationOnDeleteAction);
            Add(PostgreSQLProperties.RelationOnUpdateAction);
        }
        #endregion

        #region converter
        private static string ConvertSqlType(string sqlType)
        {
            return PostgreSQLHelper.Types.Descriptors.GetDescriptorByType(sqlType).ScriptName;
        }

        private static string ConvertObject(Objects.PostgreSQLDataObject obj)
        {
            // The null-conditional operator gives null for a missing object instead of throwing.
            return obj?.Settings.FullName;
        }

        private static string ConvertFields(Contracts.ObjectProperties.IFieldCollection fields)
        {
            // Names keep collection order, so fields Id and Name produce "Id, Name". An empty
            // collection yields an empty string, while a null collection yields null.
            return fields == null ? null : string.Join(", ", fields.Fields.Select(f => f.Settings.Name));
        }
        #endregion
    }
}
