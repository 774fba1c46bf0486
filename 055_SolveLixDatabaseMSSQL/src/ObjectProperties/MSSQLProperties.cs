namespace SolveLix.Database.MSSQL.ObjectProperties
{
    /// <summary>
    /// Compared MSSQL object properties, numbered in blocks: objects from 1, fields from 100,
    /// indexes from 200, relations from 300.
    /// </summary>
    public enum MSSQLProperties
    {
        None = 0,

        ObjectName = 1,
        Schema,
        ObjectType,
        ViewBody,

        FieldName = 100,
        FieldSqlType,
        FieldLength,
        FieldPrecision,
        FieldScale,
        FieldIdentitySeed,
        FieldIdentityIncrement,
        FieldComputedBody,
        FieldDefaultValue,
        FieldType,
        FieldNullable,

        IndexName = 200,
        IndexFields,

        RelationName = 300,
        RelationChild,
        RelationParent,
        RelationChildFields,
        RelationParentFields,
        RelationOnDeleteAction,
        RelationOnUpdateAction
    }
}
