/*
 * Holds the capability flags a type descriptor combines and the SQL type name strings. Each flag
 * is one distinct bit, so any set of capabilities packs into a single value.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SolveLix.Database.Oracle.Types
{
    /// <summary>
    /// Combine members with |: HasLength | HasCollation is 0x1 | 0x8 = 0x9, and ToString prints it
    /// as "HasLength, HasCollation".
    /// </summary>
    [Flags]
    public enum SystemTypeConfigurations
    {
        /// <summary>
        /// The empty set; HasFlag(None) returns true for every value, so test for it with == None
        /// instead.
        /// </summary>
        None = 0x0,
        HasLength = 0x1,
        HasPrecision = 0x2,
        HasScale = 0x4,
        HasCollation = 0x8,
        IsLOB = 0x10,
        IsLOBWithMax = 0x20,
        IsVirtual = 0x40,
        /// <summary>
        /// IsUnicode and IdentityAvaliable have no matching boolean on ISystemTypeDescriptor, so
        /// they can be read only from Config.
        /// </summary>
        IsUnicode = 0x80,
        IdentityAvaliable = 0x100
    }

    /// <summary>
    /// Name constants; the list also holds FLOAT, INT and VARCHAR, which have no NativeTypes
    /// member of their own.
    /// </summary>
    public static class SystemTypeNames
    {
        public const string BFile = "BFILE";
        public const string BinaryDouble = "BINARY_DOUBLE";
        public const string BinaryFloat = "BINARY_FLOAT";
        public const string BLob = "BLOB";
        public const string Char = "CHAR";
        public const string CLob = "CLOB";
        public const string Date = "DATE";
        public const string Float = "FLOAT";
        public const string Int = "INT";
        public const string IntervalDayToSecond = "INTERVAL DAY TO SECOND";
        public const string IntervalYearToMonth = "INTERVAL YEAR TO MONTH";
        public const string Long = "LONG";
        public const string LongRaw = "LONG RAW";
        public const string NChar = "NCHAR";
        public const string NCLob = "NCLOB";
        public const string Number = "NUMBER";
        public const string NVarChar2 = "NVARCHAR2";
        public const string Raw = "RAW";
        public const string RowId = "ROWID";
        public const string TimeStamp = "TIMESTAMP";
        public const string TimeStampWithLocalTimeZone = "TIMESTAMP WITH LOCAL TIME ZONE";
        public const string TimeStampWithTimeZone = "TIMESTAMP WITH TIME ZONE";
        public const string URowId = "UROWID";
        public const string VarChar = "VARCHAR";
        public const string VarChar2 = "VARCHAR2";
    }
}
