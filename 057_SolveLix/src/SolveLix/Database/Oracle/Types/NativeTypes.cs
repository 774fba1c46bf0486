/*
 * Byte-backed list of Oracle built-in types in alphabetical order, each member except None tagged
 * with its SQL spelling through SystemTypeName. Values are implicit, so inserting a member shifts
 * the numbers of every member after it.
 */
namespace SolveLix.Database.Oracle.Types
{
    public enum NativeTypes : byte
    {
        /// <summary>
        /// None has no SQL spelling and is the value of a default-initialized NativeTypes.
        /// </summary>
        None,

        [SystemTypeName("BFILE")]
        BFile,

        [SystemTypeName("BINARY_DOUBLE")]
        BinaryDouble,

        [SystemTypeName("BINARY_FLOAT")]
        BinaryFloat,

        [SystemTypeName("BLOB")]
        BLob,

        [SystemTypeName("CHAR")]
        Char,

        [SystemTypeName("CLOB")]
        CLob,

        [SystemTypeName("DATE")]
        Date,

        /// <summary>
        /// Attribute names may contain spaces, so they cannot be split on whitespace.
        /// </summary>
        [SystemTypeName("INTERVAL DAY TO SECOND")]
        IntervalDayToSecond,

        [SystemTypeName("INTERVAL YEAR TO MONTH")]
        IntervalYearToMonth,

        /// <summary>
        /// Long and LongRaw carry distinct attribute names, so a lookup from name to member can
        /// tell them apart.
        /// </summary>
        [SystemTypeName("LONG")]
        Long,

        [SystemTypeName("LONG RAW")]
        LongRaw,

        [SystemTypeName("NCHAR")]
        NChar,

        [SystemTypeName("NCLOB")]
        NCLob,

        [SystemTypeName("NUMBER")]
        Number,

        [SystemTypeName("NVARCHAR2")]
        NVarChar2,

        [SystemTypeName("RAW")]
        Raw,

        [SystemTypeName("ROWID")]
        RowId,

        [SystemTypeName("TIMESTAMP")]
        TimeStamp,

        [SystemTypeName("TIMESTAMP WITH LOCAL TIME ZONE")]
        TimeStampWithLocalTimeZone,

        [SystemTypeName("TIMESTAMP WITH TIME ZONE")]
        TimeStampWithTimeZone,

        [SystemTypeName("UROWID")]
        URowId,

        /// <summary>
        /// The attribute strings are separate literals that equal the SystemTypeNames constants;
        /// editing one does not change the other.
        /// </summary>
        [SystemTypeName("VARCHAR2")]
        VarChar2
    }
}
