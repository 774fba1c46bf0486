using System;

namespace SolveLix.Database.MySQL.Types
{
    /// <summary>
    /// These are the names the SystemTypeName attributes on NativeTypes point to. Multi-word names
    /// like "bigint unsigned" hold a single space, so text matched against them must use the same
    /// spacing. Geometry appears here but has no NativeTypes member.
    /// </summary>
    public static class SystemTypeNames
    {
        /// <summary>
        /// BigInt type.
        /// </summary>
        public const string BigInt = "bigint";

        /// <summary>
        /// BigIntUnsigned type.
        /// </summary>
        public const string BigIntUnsigned = "bigint unsigned";

        /// <summary>
        /// Binary type.
        /// </summary>
        public const string Binary = "binary";

        /// <summary>
        /// Bit type.
        /// </summary>
        public const string Bit = "bit";

        /// <summary>
        /// BLOB type.
        /// </summary>
        public const string BLOB = "blob";

        /// <summary>
        /// Bool type.
        /// </summary>
        public const string Bool = "bool";

        /// <summary>
        /// Boolean type.
        /// </summary>
        public const string Boolean = "boolean";

        /// <summary>
        /// Char type.
        /// </summary>
        public const string Char = "char";

        /// <summary>
        /// Char byte type.
        /// </summary>
        public const string CharByte = "char byte";

        /// <summary>
        /// CharacterVarying type.
        /// </summary>
        public const string CharacterVarying = "character varying";

        /// <summary>
        /// Date type.
        /// </summary>
        public const string Date = "date";

        /// <summary>
        /// DateTime type.
        /// </summary>
        public const string DateTime = "datetime";

        /// <summary>
        /// DateTimeOffset type.
        /// </summary>
        public const string DateTimeOffset = "datetimeoffset";

        /// <summary>
        /// Dec type.
        /// </summary>
        public const string Dec = "dec";

        /// <summary>
        /// Decimal type.
        /// </summary>
        public const string Decimal = "decimal";

        /// <summary>
        /// Double type.
        /// </summary>
        public const string Double = "double";

        /// <summary>
        /// Double unsigned type.
        /// </summary>
        public const string DoubleUnsigned = "double unsigned";

        /// <summary>
        /// Enum type.
        /// </summary>
        public const string Enum = "enum";

        /// <summary>
        /// Fixed type.
        /// </summary>
        public const string Fixed = "fixed";

        /// <summary>
        /// Float type.
        /// </summary>
        public const string Float = "float";

        /// <summary>
        /// Float unsigned type.
        /// </summary>
        public const string FloatUnsigned = "float unsigned";

        /// <summary>
        /// Geometry type.
        /// </summary>
        public const string Geometry = "geometry";

        /// <summary>
        /// Int type.
        /// </summary>
        public const string Int = "int";

        /// <summary>
        /// IntUnsigned type.
        /// </summary>
        public const string IntUnsigned = "int unsigned";

        /// <summary>
        /// Integer type.
        /// </summary>
        public const string Integer = "integer";

        /// <summary>
        /// IntegerUnsigned type.
        /// </summary>
        public const string IntegerUnsigned = "integer unsigned";

        /// <summary>
        /// Json type.
        /// </summary>
        public const string Json = "json";

        /// <summary>
        /// LongBLOB type.
        /// </summary>
        public const string LongBLOB = "longblob";

        /// <summary>
        /// LongText type.
        /// </summary>
        public const string LongText = "longtext";

        /// <summary>
        /// MediumBLOB type.
        /// </summary>
        public const string MediumBLOB = "mediumblob";

        /// <summary>
        /// MediumInt type.
        /// </summary>
        public const string MediumInt = "mediumint";

        /// <summary>
        /// MediumIntUnsigned type.
        /// </summary>
        public const string MediumIntUnsigned = "mediumint unsigned";

        /// <summary>
        /// MediumText type.
        /// </summary>
        public const string MediumText = "mediumtext";

        /// <summary>
        /// NationalChar type.
        /// </summary>
        public const string NationalChar = "national char";

        /// <summary>
        /// NationalVarChary type.
        /// </summary>
        public const string NationalVarChar = "national varchar";

        /// <summary>
        /// NChar type.
        /// </summary>
        public const string NChar= "nchar";

        /// <summary>
        /// Numeric type.
        /// </summary>
        public const string Numeric = "numeric";

        /// <summary>
        /// NVarChar type.
        /// </summary>
        public const string NVarChar = "nvarchar";

        /// <summary>
        /// Real type.
        /// </summary>
        public const string Real = "real";

        /// <summary>
        /// Serial type.
        /// </summary>
        public const string Serial = "serial";

        /// <summary>
        /// Set type.
        /// </summary>
        public const string Set = "set";

        /// <summary>
        /// SmallInt type.
        /// </summary>
        public const string SmallInt = "smallint";

        /// <summary>
        /// SmallIntUnsigned type.
        /// </summary>
        public const string SmallIntUnsigned = "smallint unsigned";

        /// <summary>
        /// Text type.
        /// </summary>
        public const string Text = "text";

        /// <summary>
        /// Time type.
        /// </summary>
        public const string Time = "time";

        /// <summary>
        /// TimeStamp type.
        /// </summary>
        public const string TimeStamp = "timestamp";

        /// <summary>
        /// TinyBLOB type.
        /// </summary>
        public const string TinyBLOB = "tinyblob";

        /// <summary>
        /// TinyInt type.
        /// </summary>
        public const string TinyInt = "tinyint";

        /// <summary>
        /// TinyIntUnsigned type.
        /// </summary>
        public const string TinyIntUnsigned = "tinyint unsigned";

        /// <summary>
        /// TinyText type.
        /// </summary>
        public const string TinyText = "tinytext";

        /// <summary>
        /// VarBinary type.
        /// </summary>
        public const string VarBinary = "varbinary";

        /// <summary>
        /// VarChar type.
        /// </summary>
        public const string VarChar = "varchar";

        /// <summary>
        /// Year type.
        /// </summary>
        public const string Year = "year";
    }
}
