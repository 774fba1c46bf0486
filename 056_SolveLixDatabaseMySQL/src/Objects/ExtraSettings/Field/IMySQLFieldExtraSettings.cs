
using SolveLix.Database.MySQL.Types;

namespace SolveLix.Database.MySQL.Objects.ExtraSettings.Field
{
    /// <summary>
    /// MySQL field extra settings interface implementation.
    /// </summary>
    public interface IMySQLFieldExtraSettings
    {
        /// <summary>
        /// Field type.
        /// </summary>
        MySQLFieldType Type { get; }

        /// <summary>
        /// Gets default code value.
        /// </summary>
        string GetCodeDefault(NativeTypes type);

        /// <summary>
        /// Creates a copy of the settings.
        /// </summary>
        IMySQLFieldExtraSettings Clone();
    }
}
