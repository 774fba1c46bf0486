/*
 * String constants used in data type serialization names. The constants ending in a colon are
 * prefixes followed by further text. Report, void and the two file forms are complete names.
 */
using System;
using System.Runtime.CompilerServices;

namespace SolveLix.DatatypeSystem.Contracts.Serialization
{
    public static class DataTypeSerializationNames
    {
        public const string AdvPrefix = "adv:";
        public const string EnumPrefix = "enum:";
        public const string Report = "report";
        public const string Void = "void";

        public const string CustomPrefix = "custom:";
        public const string EntityPrefix = "entity:";
        public const string EntityKeyPrefix = "entityKey:";
        public const string FileLink = "file:link";
        public const string FileData = "file:data";
    }
}
