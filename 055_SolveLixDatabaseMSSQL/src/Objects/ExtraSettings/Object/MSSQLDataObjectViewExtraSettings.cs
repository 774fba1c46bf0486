/*
 * Holds the extra settings of a view, the SQL script that creates it, with Type fixed to View;
 * Clone copies the script into a new instance.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.Database.Contracts.Serialization;
using SolveLix.Database.MSSQL.Serialization;

namespace SolveLix.Database.MSSQL.Objects.ExtraSettings.Object
{
    [Serializable]
    public sealed class MSSQLDataObjectViewExtraSettings : IMSSQLDataObjectExtraSettings
    {
        private string _body;

        public MSSQLDataObjectViewExtraSettings()
        {
        }

        private MSSQLDataObjectViewExtraSettings(MSSQLDataObjectViewExtraSettings origin)
        {
            _body = origin._body;
        }

        public MSSQLDataObjectType Type => MSSQLDataObjectType.View;

        /// <summary>
        /// Returns SQL script that used to create the view
        /// </summary>
        [ViewBodySeparateFileStringJsonConverter]
        public string Body
        {
            // During JSON serialization the body goes through
            // ViewBodySeparateFileStringJsonConverter instead of plain string handling.
            get => _body;
            set => _body = value;
        }

        public IMSSQLDataObjectExtraSettings Clone() => new MSSQLDataObjectViewExtraSettings(this);
    }
}
