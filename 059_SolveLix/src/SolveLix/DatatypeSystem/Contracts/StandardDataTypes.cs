/*
 * Prebuilt non-collection handles for the common built-in types, in a plain form and, for value
 * types, a nullable form. GetRawHandle builds them from the GUID and flags alone, with no type
 * lookup and no manager. They are static readonly fields, so each is created once when the class
 * initializes and can be shared freely.
 */
using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    public static class StandardDataTypes
    {
        /// <summary>
        /// GetRawHandle takes the GUID, then collection, then nullable; every handle in this class
        /// passes false for collection.
        /// </summary>
        public static readonly DataTypeHandle Void = DataTypeExtensions.GetRawHandle(DataTypeGuids.Void, false, false);
        public static readonly DataTypeHandle FileData = DataTypeExtensions.GetRawHandle(DataTypeGuids.FileData, false, false);
        public static readonly DataTypeHandle FileLink = DataTypeExtensions.GetRawHandle(DataTypeGuids.FileLink, false, false);
        /// <summary>
        /// Of Void, FileData, FileLink and Object, only Object maps to a CLR type, so only it can
        /// pass the reflection check in IsAssignableFrom.
        /// </summary>
        public static readonly DataTypeHandle Object = DataTypeExtensions.GetRawHandle(DataTypeGuids.Object, false, false);
        /// <summary>
        /// String and ByteArray get only a plain handle, because the nullable handles below cover
        /// value types alone.
        /// </summary>
        public static readonly DataTypeHandle String = DataTypeExtensions.GetRawHandle(DataTypeGuids.String, false, false);
        public static readonly DataTypeHandle ByteArray = DataTypeExtensions.GetRawHandle(DataTypeGuids.ByteArray, false, false);
        public static readonly DataTypeHandle Bool = DataTypeExtensions.GetRawHandle(DataTypeGuids.Bool, false, false);
        public static readonly DataTypeHandle Byte = DataTypeExtensions.GetRawHandle(DataTypeGuids.Byte, false, false);
        public static readonly DataTypeHandle SByte = DataTypeExtensions.GetRawHandle(DataTypeGuids.SByte, false, false);
        public static readonly DataTypeHandle Char = DataTypeExtensions.GetRawHandle(DataTypeGuids.Char, false, false);
        public static readonly DataTypeHandle Decimal = DataTypeExtensions.GetRawHandle(DataTypeGuids.Decimal, false, false);
        public static readonly DataTypeHandle Double = DataTypeExtensions.GetRawHandle(DataTypeGuids.Double, false, false);
        public static readonly DataTypeHandle Float = DataTypeExtensions.GetRawHandle(DataTypeGuids.Float, false, false);
        public static readonly DataTypeHandle Int = DataTypeExtensions.GetRawHandle(DataTypeGuids.Int, false, false);
        public static readonly DataTypeHandle Long = DataTypeExtensions.GetRawHandle(DataTypeGuids.Long, false, false);
        public static readonly DataTypeHandle Short = DataTypeExtensions.GetRawHandle(DataTypeGuids.Short, false, false);
        public static readonly DataTypeHandle UInt = DataTypeExtensions.GetRawHandle(DataTypeGuids.UInt, false, false);
        public static readonly DataTypeHandle ULong = DataTypeExtensions.GetRawHandle(DataTypeGuids.ULong, false, false);
        public static readonly DataTypeHandle UShort = DataTypeExtensions.GetRawHandle(DataTypeGuids.UShort, false, false);
        public static readonly DataTypeHandle Guid = DataTypeExtensions.GetRawHandle(DataTypeGuids.Guid, false, false);
        /// <summary>
        /// DateTime and DateTimeOffset have separate GUIDs and separate CLR types, so the
        /// reflection check in IsAssignableFrom fails between them.
        /// </summary>
        public static readonly DataTypeHandle DateTime = DataTypeExtensions.GetRawHandle(DataTypeGuids.DateTime, false, false);
        public static readonly DataTypeHandle DateTimeOffset = DataTypeExtensions.GetRawHandle(DataTypeGuids.DateTimeOffset, false, false);

        // nullable types
        public static readonly DataTypeHandle Bool_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Bool, false, true);
        /// <summary>
        /// Same GUIDs as the plain handles, with only the nullable flag set. GetDataTypeClass maps
        /// these to PrimitiveNullable and the plain ones to Primitive.
        /// </summary>
        public static readonly DataTypeHandle Byte_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Byte, false, true);
        public static readonly DataTypeHandle SByte_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.SByte, false, true);
        public static readonly DataTypeHandle Char_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Char, false, true);
        public static readonly DataTypeHandle Decimal_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Decimal, false, true);
        public static readonly DataTypeHandle Double_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Double, false, true);
        public static readonly DataTypeHandle Float_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Float, false, true);
        /// <summary>
        /// IsEquatable accepts Int_Nullable against Int, because both map to Int32 and flags are
        /// not compared there.
        /// </summary>
        public static readonly DataTypeHandle Int_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Int, false, true);
        public static readonly DataTypeHandle Long_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Long, false, true);
        public static readonly DataTypeHandle Short_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Short, false, true);
        public static readonly DataTypeHandle UInt_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.UInt, false, true);
        public static readonly DataTypeHandle ULong_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.ULong, false, true);
        public static readonly DataTypeHandle UShort_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.UShort, false, true);
        public static readonly DataTypeHandle Guid_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.Guid, false, true);
        public static readonly DataTypeHandle DateTime_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.DateTime, false, true);
        public static readonly DataTypeHandle DateTimeOffset_Nullable = DataTypeExtensions.GetRawHandle(DataTypeGuids.DateTimeOffset, false, true);
    }
}
