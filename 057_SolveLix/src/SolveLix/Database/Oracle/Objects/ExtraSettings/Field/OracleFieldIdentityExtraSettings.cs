/*
 * Holds the seed and increment of an identity Oracle field and always reports the Identity kind.
 * Clone copies both numbers through the private copy constructor, so the copy can be edited on its
 * own.
 */
using System;
using SolveLix.Database.Oracle.Types;

namespace SolveLix.Database.Oracle.Objects.ExtraSettings.Field
{
    [Serializable]
    public sealed class OracleFieldIdentityExtraSettings : IOracleFieldExtraSettings
    {
        #region Fields

        /// <summary>
        /// New settings start with seed 1 and increment 1; nothing here checks the range or sign of
        /// later values.
        /// </summary>
        private int _seed = 1;
        private int _increment = 1;

        #endregion

        #region ctor

        public OracleFieldIdentityExtraSettings()
        {
        }

        private OracleFieldIdentityExtraSettings(OracleFieldIdentityExtraSettings origin)
        {
            _seed = origin._seed;
            _increment = origin._increment;
        }

        #endregion

        #region Properties

        public OracleFieldType Type => OracleFieldType.Identity;

        #endregion

        #region Methods

        public int Seed
        {
            get => _seed;
            set => _seed = value;
        }

        public int Increment
        {
            get => _increment;
            set => _increment = value;
        }

        /// <summary>
        /// An identity field gets no code-side default, whatever the native type.
        /// </summary>
        public string GetCodeDefault(NativeTypes type) => null;

        public IOracleFieldExtraSettings Clone() => new OracleFieldIdentityExtraSettings(this);

        #endregion
    }
}
