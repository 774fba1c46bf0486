
namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Object
{
    /// <summary>
    /// MySQL data object extra settings.
    /// </summary>
    public interface IMySQLDataObjectExtraSettings
    {
        /// <summary>
        /// MySQLDataObjectType.
        /// </summary>
        MySQLDataObjectType Type { get; }

        /// <summary>
        /// Creates a copy of the settings.
        /// </summary>
        IMySQLDataObjectExtraSettings Clone();
    }
}
