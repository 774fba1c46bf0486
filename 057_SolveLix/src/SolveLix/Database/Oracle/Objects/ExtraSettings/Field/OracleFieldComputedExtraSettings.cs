/*
 * Holds the expression body of a computed Oracle field and always reports the Computed kind. Clone
 * copies it through the private copy constructor.
 */
using System;
using SolveLix.Database.Oracle.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Field
{
    [Serializable]
    public sealed class OracleFieldComputedExtraSettings : IOracleFieldExtraSettings
    {
        #region Fields

        private string _body;

        #endregion

        #region ctor

        public OracleFieldComputedExtraSettings()
        {
        }

        /// <summary>
        /// Only the body string is copied; strings are immutable, so later changes to either
        /// instance stay separate.
        /// </summary>
        private OracleFieldComputedExtraSettings(OracleFieldComputedExtraSettings origin)
        {
            _body = origin._body;
        }

        #endregion

        #region Properties

        public OracleFieldType Type => OracleFieldType.Computed;

        #endregion

        #region Methods

        public string Body
        {
            get => _body;
            set => _body = value;
        }

        /// <summary>
        /// A computed field gets no code-side default, whatever the native type.
        /// </summary>
        public string GetCodeDefault(NativeTypes type) => null;

        public IOracleFieldExtraSettings Clone() => new OracleFieldComputedExtraSettings(this);

        #endregion
    }
}
