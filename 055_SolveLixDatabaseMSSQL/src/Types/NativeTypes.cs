namespace SolveLix.Database.MSSQL.Types
{
    /// <summary>
    /// SQL Server base types; the values are the server's system type ids (sys.types), except the
    /// CLR types, which take their user type id (hierarchyid 128, geometry and geography 129/130).
    /// </summary>
    public enum NativeTypes : short
    {
        None = 0,
        Image = 34,
        Text = 35,
        UniqueIdentifier = 36,
        Date = 40,
        Time = 41,
        DateTime2 = 42,
        DateTimeOffset = 43,
        TinyInt = 48,
        SmallInt = 52,
        Int = 56,
        SmallDateTime = 58,
        Real = 59,
        Money = 60,
        DateTime = 61,
        Float = 62,
        Sql_Variant = 98,
        NText = 99,
        Bit = 104,
        Decimal = 106,
        Numeric = 108,
        SmallMoney = 122,
        BigInt = 127,
        HierarchyId = 128,
        Spatial = 129,
        VarBinary = 165,
        VarChar = 167,
        Binary = 173,
        Char = 175,
        TimeStamp = 189,
        NVarChar = 231,
        NChar = 239,
        Xml = 241
    }
}
