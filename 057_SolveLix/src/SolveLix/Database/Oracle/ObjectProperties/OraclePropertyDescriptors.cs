/*
 * Registers, in its constructor, the typed properties of Oracle data objects, fields, indexes and
 * relations with the base descriptor collection. Each property is grouped by the kind of object it
 * belongs to. Some registrations pass a converter that turns the stored value into a display
 * string. SQL type names become their script name, data objects become their full name, and field
 * collections become a comma-separated list of field names. Properties registered without a
 * converter use the base class's default handling.
 */
using System.Linq;
using SolveLix.Database.Oracle.Helper;
using SolveLix.Database.ObjectProperties;
using SolveLix.Database.Contracts.ObjectProperties;

namespace SolveLix.Database.Oracle.ObjectProperties
{
    public sealed class OraclePropertyDescriptors : ObjectPropertyDescriptors<OracleProperties, Properties.PropertyNames>
    {
        public OraclePropertyDescriptors()
        {
            // data object
            Add<string>(OracleProperties.ObjectName);
            Add<string>(OracleProperties.Schema);
            Add<Objects.OracleDataObjectType>(OracleProperties.ObjectType);
            Add<string>(OracleProperties.ViewBody);

            // field
            Add<string>(OracleProperties.FieldName);
            Add<Objects.OracleFieldType>(OracleProperties.FieldType);
            Add<string>(OracleProperties.FieldSqlType, ConvertSqlType);
            Add<int>(OracleProperties.FieldLength);
            Add<bool>(OracleProperties.FieldNullable);
            // Scale is registered as sbyte, as the field stores it; Oracle allows negative scales.
            Add<byte>(OracleProperties.FieldPrecision);
            Add<sbyte>(OracleProperties.FieldScale);
            Add<int>(OracleProperties.FieldIdentitySeed);
            Add<int>(OracleProperties.FieldIdentityIncrement);
            Add<string>(OracleProperties.FieldComputedBody);
            Add<string>(OracleProperties.FieldDefaultValue);

            // index
            Add<string>(OracleProperties.IndexName);
            Add<IFieldCollection>(OracleProperties.IndexFields, ConvertFields);

            // relation
            Add<string>(OracleProperties.RelationName);
            Add<Objects.OracleDataObject>(OracleProperties.RelationChild, ConvertObject);
            Add<Objects.OracleDataObject>(OracleProperties.RelationParent, ConvertObject);
            Add<IFieldCollection>(OracleProperties.RelationChildFields, ConvertFields);
            Add<IFieldCollection>(OracleProperties.RelationParentFields, ConvertFields);
            Add<Objects.OracleRelationActionType>(OracleProperties.RelationOnDeleteAction);
            Add<Objects.OracleRelationActionType>(OracleProperties.RelationOnUpdateAction);
        }

        /// <summary>
        /// Looks up the type descriptor by the stored type name and returns its ScriptName instead
        /// of the name as stored.
        /// </summary>
        private static string ConvertSqlType(string sqlType) => OracleHelper.Types.Descriptors.GetDescriptorByType(sqlType).ScriptName;
        /// <summary>
        /// A null object gives null through the null-conditional access rather than throwing.
        /// </summary>
        private static string ConvertObject(Objects.OracleDataObject obj) => obj?.Settings.FullName;
        /// <summary>
        /// A null collection gives a null string; fields named ID and NAME give "ID, NAME", in
        /// collection order.
        /// </summary>
        private static string ConvertFields(IFieldCollection fields) => fields is null
            ? default
            : string.Join(", ", fields.Fields.Select(f => f.Settings.Name));
    }
}
