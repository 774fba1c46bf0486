namespace SolveLix.Database.MSSQL.Objects
{
    public enum MSSQLDataObjectType
    {
        None,
        Table,
        View
    }

    public enum MSSQLFieldType
    {
        None,
        Regular,
        Identity,
        Computed
    }

    /// <summary>
    /// Values follow the referential action codes of sys.foreign_keys.
    /// </summary>
    public enum MSSQLRelationActionType : byte
    {
        NoAction = 0,
        Cascade = 1,
        Null = 2,
        Default = 3
    }
}
