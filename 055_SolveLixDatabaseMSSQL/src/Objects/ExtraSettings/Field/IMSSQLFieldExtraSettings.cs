using SolveLix.Database.MSSQL.Types;

namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Field
{
    /// <summary>
    /// Settings that belong to one field type; Type tells which.
    /// </summary>
    public interface IMSSQLFieldExtraSettings
    {
        MSSQLFieldType Type { get; }

        /// <summary>
        /// The default value as code for the given base type; null when there is none.
        /// </summary>
        string GetCodeDefault(NativeTypes type);

        IMSSQLFieldExtraSettings Clone();
    }
}
