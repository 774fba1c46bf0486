namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Object
{
    /// <summary>
    /// Settings that belong to one object type; Type tells which.
    /// </summary>
    public interface IMSSQLDataObjectExtraSettings
    {
        MSSQLDataObjectType Type { get; }

        IMSSQLDataObjectExtraSettings Clone();
    }
}
