/*
 * Builds and caches two fixed lists of PrimitiveType entries. The first holds the C# keyword types
 * plus Guid, DateTime and DateTimeOffset. The second also places each value type's nullable form
 * right after it. The static initializer fills both arrays once by calling Get, and the Types and
 * NullableTypes properties hand out those cached arrays. Calling Get directly builds a new array
 * each time.
 */
using System;
using System.Collections.Generic;
using SolveLix.Common;

namespace SolveLix.Data
{
    public static class PrimitiveTypes
    {
        #region Constants

        /// <summary>
        /// Built once when the class is first used, holding the 17 entries from Get() in
        /// declaration order.
        /// </summary>
        private static readonly PrimitiveType[] _types = Get();

        /// <summary>
        /// Holds the same 17 types, with each value type followed by its nullable form, for 33
        /// entries.
        /// </summary>
        private static readonly PrimitiveType[] _nullableTypes = Get(true);

        #endregion Constants

        #region Properties

        public static IReadOnlyCollection<PrimitiveType> Types
        {
            // Hands out the cached array, so every read returns the same instance rather than
            // building a new list.
            get { return _types; }
        }

        public static IReadOnlyCollection<PrimitiveType> NullableTypes
        {
            get { return _nullableTypes; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds a new array on every call, so callers can change their copy without touching the
        /// cached arrays behind Types and NullableTypes.
        /// </summary>
        public static PrimitiveType[] Get(bool includeNullable = false)
        {
            if (includeNullable)
            {
                // string appears only once because it is a reference type and has no Nullable<T>
                // form, which gives 17 + 16 = 33 entries. Guid, DateTime and DateTimeOffset get
                // their names from the PrimitiveType fallback, while their nullable forms are
                // named here.
                return new[]
                {
                    GetPrimitiveType(typeof(bool), "bool"),
                    GetPrimitiveType(typeof(bool?), "bool?"),

                    GetPrimitiveType(typeof(byte), "byte"),
                    GetPrimitiveType(typeof(byte?), "byte?"),

                    GetPrimitiveType(typeof(char), "char"),
                    GetPrimitiveType(typeof(char?), "char?"),

                    GetPrimitiveType(typeof(decimal), "decimal"),
                    GetPrimitiveType(typeof(decimal?), "decimal?"),

                    GetPrimitiveType(typeof(double), "double"),
                    GetPrimitiveType(typeof(double?), "double?"),

                    GetPrimitiveType(typeof(float), "float"),
                    GetPrimitiveType(typeof(float?), "float?"),
    
                    GetPrimitiveType(typeof(int), "int"),
                    GetPrimitiveType(typeof(int?), "int?"),

                    GetPrimitiveType(typeof(long), "long"),
                    GetPrimitiveType(typeof(long?), "long?"),

                    GetPrimitiveType(typeof(sbyte), "sbyte"),
                    GetPrimitiveType(typeof(sbyte?), "sbyte?"),

                    GetPrimitiveType(typeof(short), "short"),
                    GetPrimitiveType(typeof(short?), "short?"),

                    GetPrimitiveType(typeof(string), "string"),

                    GetPrimitiveType(typeof(uint), "uint"),
                    GetPrimitiveType(typeof(uint?), "uint?"),

                    GetPrimitiveType(typeof(ulong), "ulong"),
                    GetPrimitiveType(typeof(ulong?), "ulong?"),

                    GetPrimitiveType(typeof(ushort), "ushort"),
                    GetPrimitiveType(typeof(ushort?), "ushort?"),

                    GetPrimitiveType(typeof(Guid)),
                    GetPrimitiveType(typeof(Guid?), "Guid?"),

                    GetPrimitiveType(typeof(DateTime)),
                    GetPrimitiveType(typeof(DateTime?), "DateTime?"),

                    GetPrimitiveType(typeof(DateTimeOffset)),
                    GetPrimitiveType(typeof(DateTimeOffset?), "DateTimeOffset?"),
                };
            }
            // Same types in the same order as the branch above, without the nullable forms.
            return new[]
                {
                    GetPrimitiveType(typeof (bool), "bool"),
                    GetPrimitiveType(typeof (byte), "byte"),
                    GetPrimitiveType(typeof (char), "char"),
                    GetPrimitiveType(typeof (decimal), "decimal"),
                    GetPrimitiveType(typeof (double), "double"),
                    GetPrimitiveType(typeof (float), "float"),
                    GetPrimitiveType(typeof (int), "int"),
                    GetPrimitiveType(typeof (long), "long"),
                    GetPrimitiveType(typeof (sbyte), "sbyte"),
                    GetPrimitiveType(typeof (short), "short"),
                    GetPrimitiveType(typeof (string), "string"),
                    GetPrimitiveType(typeof (uint), "uint"),
                    GetPrimitiveType(typeof (ulong), "ulong"),
                    GetPrimitiveType(typeof (ushort), "ushort"),
                    GetPrimitiveType(typeof (Guid)),
                    GetPrimitiveType(typeof (DateTime)),
                    GetPrimitiveType(typeof (DateTimeOffset)),
                };
        }

        #endregion Methods

        #region Helpers
        
        /// <summary>
        /// Passing null for codeName leaves the naming to the PrimitiveType constructor's fallback.
        /// </summary>
        private static PrimitiveType GetPrimitiveType(Type type, string codeName = null)
            => new PrimitiveType(type, codeName);

        #endregion Helpers
    }
}
