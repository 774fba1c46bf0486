/*
 * Holds the extra settings of a regular field, an optional SQL default value, and turns that value
 * into a code default for a given native type.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.MSSQL.Serialization;
using SolveLix.Database.MSSQL.Types;
using SolveLix.Database.MSSQL.Utils;

namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Field
{
    [Serializable]
    public sealed class MSSQLFieldRegularExtraSettings : IMSSQLFieldExtraSettings
    {
        private string _defaultValue;

        public MSSQLFieldRegularExtraSettings()
        {
        }

        /// <summary>
        /// Copies the default value string, which is the only state this type has.
        /// </summary>
        private MSSQLFieldRegularExtraSettings(MSSQLFieldRegularExtraSettings origin)
        {
            _defaultValue = origin._defaultValue;
        }

        /// <summary>
        /// Must be MSSQLFieldType.Regular
        /// </summary>
        public MSSQLFieldType Type => MSSQLFieldType.Regular;

        public string DefaultValue
        {
            get => _defaultValue;
            set => _defaultValue = value;
        }

        /// <summary>
        /// Passes the field's native type and the stored SQL default to DefaultToCodeConverter,
        /// which produces the code default.
        /// </summary>
        public string GetCodeDefault(NativeTypes type)
        {
            return DefaultToCodeConverter.ConvertDefault(type, DefaultValue);
        }
        public IMSSQLFieldExtraSettings Clone() => new MSSQLFieldRegularExtraSettings(this);
    }
}
