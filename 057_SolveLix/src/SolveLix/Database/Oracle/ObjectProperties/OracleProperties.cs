/*
 * Keys for comparable Oracle object properties, grouped by hundreds: general ones below 100,
 * fields from 100, indexes from 200 and relations from 300. Within the field block the numbers do
 * not follow the order in which the field controller yields them.
 */
namespace SolveLix.Database.Oracle.ObjectProperties
{
    public enum OracleProperties
    {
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
