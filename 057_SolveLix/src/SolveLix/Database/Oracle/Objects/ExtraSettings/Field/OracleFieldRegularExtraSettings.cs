/*
 * Holds the default value expression of a regular Oracle field and always reports the Regular
 * kind. It turns that text into a code-side default for a given native type through
 * DefaultToCodeConverter. Clone copies the value through the private copy constructor.
 */
using System;
using SolveLix.Database.Oracle.Types;
using SolveLix.Database.Oracle.Utils;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Field
{
    [Serializable]
    public sealed class OracleFieldRegularExtraSettings : IOracleFieldExtraSettings
    {
        #region Fields

        /// <summary>
        /// When this is null or empty, OracleFieldSettings writes its extra settings as null in
        /// JSON.
        /// </summary>
        private string _defaultValue;

        #endregion

        #region ctor

        public OracleFieldRegularExtraSettings()
        {
        }

        private OracleFieldRegularExtraSettings(OracleFieldRegularExtraSettings origin)
        {
            _defaultValue = origin._defaultValue;
        }

        #endregion

        #region Properties

        public OracleFieldType Type => OracleFieldType.Regular;

        #endregion

        #region Methods

        public string DefaultValue
        {
            get => _defaultValue;
            set => _defaultValue = value;
        }

        /// <summary>
        /// Passes the raw default text, which may be null, together with the field's native type to
        /// the converter and returns its result unchanged.
        /// </summary>
        public string GetCodeDefault(NativeTypes type) => DefaultToCodeConverter.ConvertDefault(type, DefaultValue);

        public IOracleFieldExtraSettings Clone() => new OracleFieldRegularExtraSettings(this);

        #endregion
    }
}
