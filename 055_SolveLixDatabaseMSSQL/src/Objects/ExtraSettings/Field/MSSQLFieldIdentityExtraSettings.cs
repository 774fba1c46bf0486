/*
 * Holds the extra settings of an identity field, its seed and increment, and Clone copies both
 * into a new instance so a cloned field gets its own settings object.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts.Serialization;
using SolveLix.Database.MSSQL.Serialization;
using SolveLix.Database.MSSQL.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Field
{
    [Serializable]
    public sealed class MSSQLFieldIdentityExtraSettings : IMSSQLFieldExtraSettings
    {
        /// <summary>
        /// Seed and increment both start at 1, so a field switched to Identity gets seed 1 and
        /// increment 1 until they are set otherwise.
        /// </summary>
        private int _seed = 1;
        private int _increment = 1;
        public MSSQLFieldIdentityExtraSettings()
        {
        }

        private MSSQLFieldIdentityExtraSettings(MSSQLFieldIdentityExtraSettings origin)
        {
            _seed = origin._seed;
            _increment = origin._increment;
        }
        /// <summary>
        /// Must be MSSQLFieldType.Identity
        /// </summary>
        public MSSQLFieldType Type => MSSQLFieldType.Identity;


        /// <summary>
        /// Identity seed
        /// </summary>
        public int Seed
        {
            get => _seed;
            set => _seed = value;
        }

        /// <summary>
        /// Identity increment
        /// </summary>
        public int Increment
        {
            get => _increment;
            set => _increment = value;
        }

        /// <summary>
        /// An identity field gets no code default; this returns null for every native type.
        /// </summary>
        public string GetCodeDefault(NativeTypes type)
        {
            return null;
        }

        public IMSSQLFieldExtraSettings Clone() => new MSSQLFieldIdentityExtraSettings(this);
    }
}
