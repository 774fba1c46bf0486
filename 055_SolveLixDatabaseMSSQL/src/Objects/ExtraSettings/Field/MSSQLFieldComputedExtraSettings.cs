/*
 * Holds the extra settings of a computed field, which is the SQL Server expression text kept in
 * Body; Clone copies that text into a new instance.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.MSSQL.Serialization;
using SolveLix.Database.MSSQL.Types;

namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Field
{
    [Serializable]
    public sealed class MSSQLFieldComputedExtraSettings : IMSSQLFieldExtraSettings
    {
        private string _body;
        public MSSQLFieldComputedExtraSettings()
        {
        }

        private MSSQLFieldComputedExtraSettings(MSSQLFieldComputedExtraSettings origin)
        {
            _body = origin._body;
        }
        public MSSQLFieldType Type => MSSQLFieldType.Computed;

        /// <summary>
        /// Text of Sql server expression
        /// </summary>
        public string Body
        {
            get => _body;
            set => _body = value;
        }

        /// <summary>
        /// A computed field has no code default, so this returns null for every native type.
        /// </summary>
        public string GetCodeDefault(NativeTypes type) => null;

        public IMSSQLFieldExtraSettings Clone()
        {
            return new MSSQLFieldComputedExtraSettings(this);
        }
    }
}
