/*
 * Holds the SQL text of an Oracle view and always reports the View kind. Clone copies the body
 * through the private copy constructor. JSON reading and writing of the body goes through a custom
 * converter attribute.
 */
using System;
using SolveLix.Database.Contracts.Serialization;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Object
{
    [Serializable]
    public sealed class OracleDataObjectViewExtraSettings : IOracleDataObjectExtraSettings
    {
        #region Fields

        private string _body;

        #endregion

        #region ctor

        public OracleDataObjectViewExtraSettings()
        {
        }

        private OracleDataObjectViewExtraSettings(OracleDataObjectViewExtraSettings origin)
        {
            _body = origin._body;
        }

        #endregion

        public OracleDataObjectType Type => OracleDataObjectType.View;

        /// <summary>
        /// This converter attribute takes over how Body is written to and read from JSON, in place
        /// of the default string handling.
        /// </summary>
        [ViewBodySeparateFileStringJsonConverter]
        public string Body
        {
            get => _body;
            set => _body = value;
        }

        public IOracleDataObjectExtraSettings Clone() => new OracleDataObjectViewExtraSettings(this);
    }
}
