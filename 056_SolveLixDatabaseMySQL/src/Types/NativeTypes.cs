using System;

namespace SolveLix.Database.MySQL.Types
{
    /// <summary>
    /// System type.
    /// </summary>
    public enum NativeTypes : byte
    {
        /// <summary>
        /// The byte backing limits values to 0–255. None has no SystemTypeName attribute, so it has
        /// no type name.
        /// </summary>
        None = 0,

        /// <summary>
        /// BigInt.
        /// </summary>
        [SystemTypeName(SystemTypeNames.BigInt)]
        BigInt = 1,

        /// <summary>
        /// BigIntUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.BigIntUnsigned)]
        BigIntUnsigned = 2,

        /// <summary>
        /// Binary.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Binary)]
        Binary = 3,

        /// <summary>
        /// Bit.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Bit)]
        Bit = 4,

        /// <summary>
        /// Blob.
        /// </summary>
        [SystemTypeName(SystemTypeNames.BLOB)]
        BLOB = 5,

        /// <summary>
        /// Bool.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Bool)]
        Bool = 6,

        /// <summary>
        /// Boolean.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Boolean)]
        Boolean = 7,

        /// <summary>
        /// Char.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Char)]
        Char = 8,

        /// <summary>
        /// Char byte.
        /// </summary>
        [SystemTypeName(SystemTypeNames.CharByte)]
        CharByte = 9,

        /// <summary>
        /// CharacterVarying.
        /// </summary>
        [SystemTypeName(SystemTypeNames.CharacterVarying)]
        CharacterVarying = 10,

        /// <summary>
        /// Date.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Date)]
        Date = 11,

        /// <summary>
        /// DateTime.
        /// </summary>
        [SystemTypeName(SystemTypeNames.DateTime)]
        DateTime = 12,

        /// <summary>
        /// DateTimeOffset.
        /// </summary>
        [SystemTypeName(SystemTypeNames.DateTimeOffset)]
        DateTimeOffset = 13,

        /// <summary>
        /// Dec.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Dec)]
        Dec = 14,

        /// <summary>
        /// Decimal.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Decimal)]
        Decimal = 15,

        /// <summary>
        /// Double.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Double)]
        Double = 16,

        /// <summary>
        /// DoubleUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.DoubleUnsigned)]
        DoubleUnsigned = 17,

        /// <summary>
        /// Enum.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Enum)]
        Enum = 18,

        /// <summary>
        /// Fixed.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Fixed)]
        Fixed = 19,

        /// <summary>
        /// Float.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Float)]
        Float = 20,

        /// <summary>
        /// FloatUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.FloatUnsigned)]
        FloatUnsigned = 21,

        /// <summary>
        /// Int.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Int)]
        Int = 22,

        /// <summary>
        /// IntUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.IntUnsigned)]
        IntUnsigned = 23,

        /// <summary>
        /// Integer.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Integer)]
        Integer = 24,

        /// <summary>
        /// IntegerUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.IntegerUnsigned)]
        IntegerUnsigned = 25,

        /// <summary>
        /// Json.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Json)]
        Json = 26,

        /// <summary>
        /// LongBLOB.
        /// </summary>
        [SystemTypeName(SystemTypeNames.LongBLOB)]
        LongBLOB = 27,

        /// <summary>
        /// LongText.
        /// </summary>
        [SystemTypeName(SystemTypeNames.LongText)]
        LongText = 28,

        /// <summary>
        /// MediumBLOB.
        /// </summary>
        [SystemTypeName(SystemTypeNames.MediumBLOB)]
        MediumBLOB = 29,

        /// <summary>
        /// MediumInt.
        /// </summary>
        [SystemTypeName(SystemTypeNames.MediumInt)]
        MediumInt = 30,

        /// <summary>
        /// MediumText.
        /// </summary>
        [SystemTypeName(SystemTypeNames.MediumText)]
        MediumText = 31,

        /// <summary>
        /// NationalChar.
        /// </summary>
        [SystemTypeName(SystemTypeNames.NationalChar)]
        NationalChar = 32,

        /// <summary>
        /// NationalVarChar.
        /// </summary>
        [SystemTypeName(SystemTypeNames.NationalVarChar)]
        NationalVarChar = 33,

        /// <summary>
        /// NChar.
        /// </summary>
        [SystemTypeName(SystemTypeNames.NChar)]
        NChar = 34,

        /// <summary>
        /// Numeric.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Numeric)]
        Numeric = 35,

        /// <summary>
        /// NVarChar.
        /// </summary>
        [SystemTypeName(SystemTypeNames.NVarChar)]
        NVarChar = 36,

        /// <summary>
        /// Real.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Real)]
        Real = 37,

        /// <summary>
        /// Serial.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Serial)]
        Serial = 38,

        /// <summary>
        /// Set.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Set)]
        Set = 39,

        /// <summary>
        /// SmallInt.
        /// </summary>
        [SystemTypeName(SystemTypeNames.SmallInt)]
        SmallInt = 40,

        /// <summary>
        /// SmallIntUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.SmallIntUnsigned)]
        SmallIntUnsigned = 41,

        /// <summary>
        /// Text.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Text)]
        Text = 42,

        /// <summary>
        /// Time.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Time)]
        Time = 43,

        /// <summary>
        /// TimeStamp.
        /// </summary>
        [SystemTypeName(SystemTypeNames.TimeStamp)]
        TimeStamp = 44,

        /// <summary>
        /// TinyBLOB.
        /// </summary>
        [SystemTypeName(SystemTypeNames.TinyBLOB)]
        TinyBLOB = 45,

        /// <summary>
        /// TinyInt.
        /// </summary>
        [SystemTypeName(SystemTypeNames.TinyInt)]
        TinyInt = 46,

        /// <summary>
        /// TinyIntUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.TinyIntUnsigned)]
        TinyIntUnsigned = 47,

        /// <summary>
        /// TinyText.
        /// </summary>
        [SystemTypeName(SystemTypeNames.TinyText)]
        TinyText = 48,

        /// <summary>
        /// VarBinary.
        /// </summary>
        [SystemTypeName(SystemTypeNames.VarBinary)]
        VarBinary = 49,

        /// <summary>
        /// VarChar.
        /// </summary>
        [SystemTypeName(SystemTypeNames.VarChar)]
        VarChar = 50,

        /// <summary>
        /// Year.
        /// </summary>
        [SystemTypeName(SystemTypeNames.Year)]
        Year = 51,

        /// <summary>
        /// MediumIntUnsigned.
        /// </summary>
        [SystemTypeName(SystemTypeNames.MediumIntUnsigned)]
        MediumIntUnsigned = 52
    }
}
