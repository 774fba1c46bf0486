/*
 * Marks an Oracle data object as a table; it carries no data, so the copy constructor copies
 * nothing and Clone only yields a fresh instance reporting the Table kind.
 */
using System;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Object
{
    [Serializable]
    public sealed class OracleDataObjectTableExtraSettings : IOracleDataObjectExtraSettings
    {
        #region ctor

        public OracleDataObjectTableExtraSettings()
        {
        }

        private OracleDataObjectTableExtraSettings(OracleDataObjectTableExtraSettings origin)
        {
        }

        #endregion

        public OracleDataObjectType Type => OracleDataObjectType.Table;
        public IOracleDataObjectExtraSettings Clone() => new OracleDataObjectTableExtraSettings(this);
    }
}
