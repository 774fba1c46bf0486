/*
 * Kind enums whose zero member is None; the relation actions fit in one byte.
 */
namespace SolveLix.Database.Oracle.Objects
{
    public enum OracleDataObjectType
    {
        None,
        Table,
        View
    }

    public enum OracleFieldType
    {
        None,
        Regular,
        Identity,
        Computed
    }

    public enum OracleRelationActionType : byte
    {
        NoAction,
        Cascade,
        SetNull,
        SetDefault
    }
}
