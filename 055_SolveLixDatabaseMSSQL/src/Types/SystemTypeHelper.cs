/*
 * A fixed table of 33 SQL Server column types, each pairing an id, a script name, a base type,
 * option flags and one data type Guid. The constructor turns every entry into the caller's
 * descriptor type through a converter, for example a SystemTypeDescriptor<TContent> that carries
 * extra content. The two lookups scan the converted array for the first match by id or by script
 * name and throw KeyNotFoundException when there is none. Enumeration yields the converted
 * descriptors in table order. The table holds geometry and geography as separate ids 129 and 130
 * that share NativeTypes.Spatial, so only the id or the script name tells them apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolveLix.DatatypeSystem.Contracts;
using static SolveLix.Database.MSSQL.Types.SystemTypeConfigurations;

namespace SolveLix.Database.MSSQL.Types
{
    /// <summary>
    /// The SQL Server column types, found by id or by script name.
    /// </summary>
    public class SystemTypeHelper<TDescriptor> : IEnumerable<TDescriptor> where TDescriptor : SystemTypeDescriptor
    {
        /// <summary>
        /// Static, so all helpers of one TDescriptor read the same instances. Ids and script names
        /// are each unique here, which lets the first-match lookups stand for exact lookups. The
        /// entries run in ascending id order, and enumeration keeps that order.
        /// </summary>
        private static readonly SystemTypeDescriptor[] Declarations =
        {
            new(34, "image", NativeTypes.Image, None, DataTypeGuids.ByteArray),
            new(35, "text", NativeTypes.Text, None, DataTypeGuids.String),
            new(36, "uniqueidentifier", NativeTypes.UniqueIdentifier, None, DataTypeGuids.Guid),
            new(40, "date", NativeTypes.Date, None, DataTypeGuids.DateTime),
            new(41, "time", NativeTypes.Time, HasScale, DataTypeGuids.TimeSpan),
            new(42, "datetime2", NativeTypes.DateTime2, HasScale, DataTypeGuids.DateTime),
            new(43, "datetimeoffset", NativeTypes.DateTimeOffset, HasScale, DataTypeGuids.DateTimeOffset),
            new(48, "tinyint", NativeTypes.TinyInt, IdentityAvaliable, DataTypeGuids.Byte),
            new(52, "smallint", NativeTypes.SmallInt, IdentityAvaliable, DataTypeGuids.Short),
            new(56, "int", NativeTypes.Int, IdentityAvaliable, DataTypeGuids.Int),
            new(58, "smalldatetime", NativeTypes.SmallDateTime, None, DataTypeGuids.DateTime),
            new(59, "real", NativeTypes.Real, None, DataTypeGuids.Float),
            new(60, "money", NativeTypes.Money, None, DataTypeGuids.Decimal),
            new(61, "datetime", NativeTypes.DateTime, None, DataTypeGuids.DateTime),
            new(62, "float", NativeTypes.Float, None, DataTypeGuids.Double),
            new(98, "sql_variant", NativeTypes.Sql_Variant, None, DataTypeGuids.Object),
            new(99, "ntext", NativeTypes.NText, IsUnicode, DataTypeGuids.String),
            new(104, "bit", NativeTypes.Bit, None, DataTypeGuids.Bool),
            new(106, "decimal", NativeTypes.Decimal, HasPrecision | HasScale | IdentityAvaliable, DataTypeGuids.Decimal),
            new(108, "numeric", NativeTypes.Numeric, HasPrecision | HasScale | IdentityAvaliable, DataTypeGuids.Decimal),
            new(122, "smallmoney", NativeTypes.SmallMoney, None, DataTypeGuids.Decimal),
            new(127, "bigint", NativeTypes.BigInt, IdentityAvaliable, DataTypeGuids.Long),
            new(128, "hierarchyid", NativeTypes.HierarchyId, None, DataTypeGuids.Object),
            new(129, "geometry", NativeTypes.Spatial, None, DataTypeGuids.Object),
            new(130, "geography", NativeTypes.Spatial, None, DataTypeGuids.Object),
            new(165, "varbinary", NativeTypes.VarBinary, HasLength, DataTypeGuids.ByteArray),
            new(167, "varchar", NativeTypes.VarChar, HasLength, DataTypeGuids.String),
            new(173, "binary", NativeTypes.Binary, HasLength, DataTypeGuids.ByteArray),
            new(175, "char", NativeTypes.Char, HasLength, DataTypeGuids.String),
            new(189, "timestamp", NativeTypes.TimeStamp, None, DataTypeGuids.ByteArray),
            new(231, "nvarchar", NativeTypes.NVarChar, HasLength | IsUnicode, DataTypeGuids.String),
            new(239, "nchar", NativeTypes.NChar, HasLength | IsUnicode, DataTypeGuids.String),
            new(241, "xml", NativeTypes.Xml, IsUnicode, DataTypeGuids.String)
        };

        /// <summary>
        /// Holds one converted descriptor per declaration, in the same order, and is fixed once
        /// construction ends.
        /// </summary>
        private readonly TDescriptor[] _descriptors;

        /// <summary>
        /// The converter receives the shared declaration objects. Wrapping them in
        /// SystemTypeDescriptor&lt;TContent&gt; goes through the copy constructor, which gives each
        /// wrapper its own copy of the data type list.
        /// </summary>
        public SystemTypeHelper(Func<SystemTypeDescriptor, TDescriptor> convert)
        {
            // ToArray makes the Select run at once, so convert is called exactly 33 times, here
            // and not on each lookup.
            _descriptors = Declarations.Select(convert).ToArray();
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public TDescriptor GetDescriptor(short id)
            => _descriptors.FirstOrDefault(d => d.Id == id) ?? throw new KeyNotFoundException($"Type id {id} not registered in SQL Server system types.");

        /// <summary>
        /// Looks up the script name as given, e.g. "nvarchar"; an unknown name throws.
        /// </summary>
        public TDescriptor GetDescriptor(string scriptName)
            => _descriptors.FirstOrDefault(d => d.ScriptName == scriptName) ?? throw new KeyNotFoundException($"Type '{scriptName}' not registered in SQL Server system types.");

        /// <summary>
        /// The cast is needed because an array's own GetEnumerator returns only the non-generic
        /// IEnumerator.
        /// </summary>
        public IEnumerator<TDescriptor> GetEnumerator() => ((IEnumerable<TDescriptor>)_descriptors).GetEnumerator();

        /// <summary>
        /// The non-generic form forwards to the typed enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
