/*
 * Marks a data object as a table; it carries no extra state, so Clone just returns a new empty
 * instance whose Type is fixed to Table.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.MSSQL.Serialization;

namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Object
{
    /// <summary>
    /// Extra settings for table data object
    /// </summary>
    [Serializable]
    public sealed class MSSQLDataObjectTableExtraSettings : IMSSQLDataObjectExtraSettings
    {
        public MSSQLDataObjectTableExtraSettings()
        {
        }

        /// <summary>
        /// Has nothing to copy, since the type holds no fields.
        /// </summary>
        private MSSQLDataObjectTableExtraSettings(MSSQLDataObjectTableExtraSettings origin)
        {
        }

        public MSSQLDataObjectType Type => MSSQLDataObjectType.Table;

        public IMSSQLDataObjectExtraSettings Clone() => new MSSQLDataObjectTableExtraSettings(this);
    }
}
