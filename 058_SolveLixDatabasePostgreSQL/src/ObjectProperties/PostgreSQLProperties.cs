/*
 * Explicit numbers keep each key fixed whatever its place in the list. Within the field block the
 * numbers don't follow listing order: FieldType is 109 and FieldNullable is 110.
 */
namespace SolveLix.Database.PostgreSQL.ObjectProperties
{
    /// <summary>
    /// Keys of the compared properties, in blocks of 100: object, field, index, relation.
    /// </summary>
    public enum PostgreSQLProperties
    {
        /// <summary>
        /// The enum's default value, standing for no property.
        /// </summary>
        None = 0,
        ObjectName = 1,
        Schema = 2,
        ObjectType = 3,
        ViewBody = 4,

        FieldName = 100,
        FieldSqlType = 101,
        FieldLength = 102,
        FieldPrecision = 103,
        FieldScale = 104,
        FieldIdentitySeed = 105,
        FieldIdentityIncrement = 106,
        FieldComputedBody = 107,
        FieldDefaultValue = 108,
        FieldType = 109,
        FieldNullable = 110,

        IndexName = 200,
        IndexFields = 201,

        RelationName = 300,
        RelationChild = 301,
        RelationParent = 302,
        RelationChildFields = 303,
        RelationParentFields = 304,
        RelationOnDeleteAction = 305,
        RelationOnUpdateAction = 306
    }
}
