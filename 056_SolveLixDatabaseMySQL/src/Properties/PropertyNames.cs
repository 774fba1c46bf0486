/*
 * Fixed display names for the compared properties. Several of them share the same text ("Name",
 * "Type", "Body"), so the text alone does not tell which property is meant.
 */
namespace SolveLix.Database.MySQL.Properties
{
    /// <summary>
    /// Display names of the compared properties; ObjectPropertyDescriptors reads them by the
    /// property key's name.
    /// </summary>
    public class PropertyNames
    {
        /// <summary>
        /// All members are static, and the internal constructor keeps other assemblies from
        /// creating instances.
        /// </summary>
        internal PropertyNames()
        {
        }

        /// <summary>
        /// Object names and field names both read "Name".
        /// </summary>
        public static string ObjectName => "Name";
        public static string Schema => "Schema";
        public static string ObjectType => "Type";
        public static string ViewBody => "Body";
        public static string FieldName => "Name";
        public static string FieldType => "Type";
        public static string FieldSqlType => "Sql Type";
        public static string FieldLength => "Length";
        public static string FieldNullable => "Nullable";
        public static string FieldPrecision => "Precision";
        public static string FieldScale => "Scale";
        /// <summary>
        /// Seed and Increment are the identity parameters of a field.
        /// </summary>
        public static string FieldIdentitySeed => "Seed";
        public static string FieldIdentityIncrement => "Increment";
        public static string FieldComputedBody => "Body";
        public static string FieldDefaultValue => "DefaultValue";
        public static string IndexName => "Name";
        public static string IndexFields => "Fields";
        public static string RelationName => "Name";
        public static string RelationChild => "Child object";
        public static string RelationParent => "Parent object";
        public static string RelationChildFields => "Child fields";
        public static string RelationParentFields => "Parent fields";
        public static string RelationOnDeleteAction => "Delete action";
        public static string RelationOnUpdateAction => "Update action";
    }
}
