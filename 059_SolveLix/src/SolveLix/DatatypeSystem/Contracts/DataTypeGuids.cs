/*
 * Fixed GUID identifiers for each built-in data type: the primitive CLR types, object, void, file
 * data, file link and report. DataTypeExtensions keys its primitive table on them, and its type
 * checks compare handles against them. Each value must stay distinct and unchanged.
 */
using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    public static class DataTypeGuids
    {
        /// <summary>
        /// Void, FileData, FileLink and Report have no CLR type. They map to the single type
        /// instances held in DataTypeExtensions.
        /// </summary>
        public static readonly Guid Void = new Guid("4D1E8C63-C054-4C8A-8006-6BB187D3D6DB");
        public static readonly Guid FileData = new Guid("C4BB9654-67FF-4CDC-9949-5189C1CD503A");
        public static readonly Guid FileLink = new Guid("4AF8436D-4019-4E73-9212-138EE8A9E519");
        /// <summary>
        /// Maps to typeof(object) but is kept out of the primitive table, so IsClrType is false for
        /// it.
        /// </summary>
        public static readonly Guid Object = new Guid("60A2C188-AC78-41B5-AABF-26A3B0F28E0F");
        public static readonly Guid String = new Guid("69D87ADF-49B8-4E03-8A30-33C0BF79E06A");
        /// <summary>
        /// Stands for byte[] as one value; the serialization name 'byte[]' resolves to this entry.
        /// </summary>
        public static readonly Guid ByteArray = new Guid("4135ECA3-4628-4948-9F63-68B48420CC1B");
        public static readonly Guid Bool = new Guid("5D68A982-35E0-4EBA-B9B2-CDC6D903D392");
        public static readonly Guid Byte = new Guid("D65A1E5C-AE50-4B97-8EA6-D52D7C509ECD");
        public static readonly Guid SByte = new Guid("BA423F63-F406-40A8-83D3-D5855F0D9DC4");
        public static readonly Guid Char = new Guid("DC86B2B3-63D3-420C-A755-13895E8FEB59");
        public static readonly Guid Decimal = new Guid("13E8C0B6-614B-4939-B903-4A861FEA2522");
        public static readonly Guid Double = new Guid("3A75E642-D8C3-4874-AF8A-7BACD2DC5980");
        public static readonly Guid Float = new Guid("EC09D3E8-E56E-4E03-8DDD-48A76787688A");
        public static readonly Guid Int = new Guid("B3BEBA66-C7F7-4494-8ECC-C892B5883F74");
        public static readonly Guid Long = new Guid("91B851F3-587B-434A-8CF9-6DF5DBA75C72");
        public static readonly Guid Short = new Guid("42A45241-F4C8-47D0-A8E8-2BE473560C9E");
        public static readonly Guid UInt = new Guid("5F9C75B6-5A7E-4435-B9F0-A08E3805E428");
        public static readonly Guid ULong = new Guid("E446A93A-22EF-402C-A89E-DB066B8CCD79");
        public static readonly Guid UShort = new Guid("F5A4C59B-34C8-49DF-B537-CDFBAEDDB349");
        /// <summary>
        /// Changing any value would leave handles already built with the old GUID matching no type.
        /// </summary>
        public static readonly Guid Guid = new Guid("8D14526C-789F-42F8-87C5-A3E421251678");
        public static readonly Guid DateTime = new Guid("B3CDB473-D5B1-41AD-8A58-D5915983A5F2");
        public static readonly Guid DateTimeOffset = new Guid("A325B2EF-804C-4540-80ED-26ABA15689D5");
        public static readonly Guid TimeSpan = new Guid("E9D5A059-5AEE-4B72-A8EF-B1602D85F8ED");
        public static readonly Guid Report = new Guid("5EBB4EAD-D59C-45BD-A02B-BB179EF811BD");

    }
}
