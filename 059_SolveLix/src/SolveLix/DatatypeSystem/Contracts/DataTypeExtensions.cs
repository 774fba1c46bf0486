/*
 * Maps between type identifiers, handles, descriptors and CLR types for a fixed set of built-in
 * types: a GUID-keyed table of primitive CLR types, plus single instances for file data, file
 * link, void, object and report. A Type, Guid, handle or serialization name is first resolved to
 * an IDataType. That IDataType then becomes a DataTypeHandle, which is a GUID plus nullable and
 * collection flags, and can be wrapped in a DataTypeDescriptor. Several overloads call others with
 * a null manager; because they are extension methods, that null is handed on to IsValueType and to
 * the descriptor. Compatibility checks compare handle flags first and then fall back to reflection
 * assignability of the mapped CLR types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SolveLix.DatatypeSystem.Contracts
{
    public static class DataTypeExtensions
    {
        /// <summary>
        /// Serializes as 'file:data'. GetDataTypeHandleBySerializationName matches that text before
        /// running its regex, so the colon is not read as a prefix.
        /// </summary>
        public static readonly FileDataType FileDataType = new FileDataType(DataTypeGuids.FileData, "FileData", "file:data");
        /// <summary>
        /// Same class as FileDataType, but given DataTypeGuids.Int as its base data type key.
        /// </summary>
        public static readonly FileDataType FileLinkType = new FileDataType(DataTypeGuids.FileLink, "FileLink", "file:link", DataTypeGuids.Int);
        public static readonly VoidDataType VoidDataType = new VoidDataType(DataTypeGuids.Void);
        /// <summary>
        /// Object is kept out of PrimitiveTypes, so IsClrType is false for it. GetClrDataType and
        /// GetDataType(Type) still map it to typeof(object).
        /// </summary>
        public static readonly ClrDataType ObjectDataType = new ClrDataType(DataTypeGuids.Object, typeof(Object));
        public static readonly ReportType ReportType = new ReportType(DataTypeGuids.Report);
        /// <summary>
        /// Keyed by type GUID, and each entry's own Guid equals its key. Lookups by CLR type or by
        /// name scan Values one by one.
        /// </summary>
        private static readonly Dictionary<Guid, ClrDataType> PrimitiveTypes;

        /// <summary>
        /// Splits a name into an optional word prefix ending in a colon, a lazily matched type
        /// name, then an optional '?', '[]' and a second '[]'. Because the type group is lazy,
        /// trailing markers land in their own groups: 'Int32?[]' gives type 'Int32' with nullable
        /// and list set. The markers must come in that order; with 'Int32[]?' the '[]' stays inside
        /// the type group.
        /// </summary>
        private static readonly Regex TypeSerializationNameRegex =
            new Regex(@"^\s*(?<prefix>\w+:\s*)?(?<type>.+?)(?<nullable>\?)?(?<list>\[\])?(?<list2>\[\])?\s*$", RegexOptions.Compiled);


        /// <summary>
        /// Runs once before the class is first used. The collection initializer's Add throws on a
        /// duplicate key, so two equal GUIDs would make the whole class fail to initialize.
        /// </summary>
        static DataTypeExtensions()
        {
            // Of these entries only String and byte[] have reference CLR types; every other entry
            // is a struct.
            PrimitiveTypes = new Dictionary<Guid, ClrDataType>()
            {
                { DataTypeGuids.Bool, new ClrDataType(DataTypeGuids.Bool, typeof(Boolean)) },
                { DataTypeGuids.Byte, new ClrDataType(DataTypeGuids.Byte, typeof(Byte)) },
                { DataTypeGuids.SByte, new ClrDataType(DataTypeGuids.SByte, typeof(SByte)) },
                { DataTypeGuids.Char, new ClrDataType(DataTypeGuids.Char, typeof(Char)) },
                { DataTypeGuids.Decimal, new ClrDataType(DataTypeGuids.Decimal, typeof(Decimal)) },
                { DataTypeGuids.Double, new ClrDataType(DataTypeGuids.Double, typeof(Double)) },
                { DataTypeGuids.Float, new ClrDataType(DataTypeGuids.Float, typeof(Single)) },
                { DataTypeGuids.Int, new ClrDataType(DataTypeGuids.Int, typeof(Int32)) },
                { DataTypeGuids.Long, new ClrDataType(DataTypeGuids.Long, typeof(Int64)) },
                { DataTypeGuids.Short, new ClrDataType(DataTypeGuids.Short, typeof(Int16)) },
                { DataTypeGuids.UInt, new ClrDataType(DataTypeGuids.UInt, typeof(UInt32)) },
                { DataTypeGuids.ULong, new ClrDataType(DataTypeGuids.ULong, typeof(UInt64)) },
                { DataTypeGuids.UShort, new ClrDataType(DataTypeGuids.UShort, typeof(UInt16)) },
                { DataTypeGuids.Guid, new ClrDataType(DataTypeGuids.Guid, typeof(System.Guid)) },
                { DataTypeGuids.DateTime, new ClrDataType(DataTypeGuids.DateTime, typeof(System.DateTime)) },
                { DataTypeGuids.DateTimeOffset, new ClrDataType(DataTypeGuids.DateTimeOffset, typeof(System.DateTimeOffset)) },
                { DataTypeGuids.TimeSpan, new ClrDataType(DataTypeGuids.TimeSpan, typeof(System.TimeSpan)) },
                { DataTypeGuids.ByteArray, new ClrDataType(DataTypeGuids.ByteArray, typeof(byte[])) },
                { DataTypeGuids.String, new ClrDataType(DataTypeGuids.String,typeof(String)) }
            };
        }

        /// <summary>
        /// Resolves the Type through GetDataType(Type) and builds the descriptor with no manager.
        /// An unmapped Type gives an Empty handle and then a null descriptor, not an exception.
        /// </summary>
        public static DataTypeDescriptor GetDataTypeDescriptor(this Type type, bool collection = false, bool isNullable = false)
        {
            return GetDataTypeDescriptor(null, GetDataType(type), collection, isNullable);
        }

        public static DataTypeDescriptor GetDataTypeDescriptor(this ClrDataType dataType, bool collection = false, bool isNullable = false)
        {
            return GetDataTypeDescriptor(null, dataType, collection, isNullable);
        }

        /// <summary>
        /// Uses the manager twice: once to resolve the GUID to a handle through its IDataType, then
        /// for its own descriptor lookup of that handle.
        /// </summary>
        public static DataTypeDescriptor GetDataTypeDescriptor(this IDataTypeManager manager, Guid dataType, bool collection = false, bool isNullable = false)
        {
            var dataTypeRef = manager.GetHandle(dataType, collection, isNullable);
            return manager.GetDataTypeDescriptor(dataTypeRef);
        }

        /// <summary>
        /// This overload takes collection before isNullable, but GetHandle expects isNullable
        /// first, so the call passes them in GetHandle's order.
        /// </summary>
        public static DataTypeDescriptor GetDataTypeDescriptor(this IDataTypeManager manager, IDataType dataType, bool collection = false, bool isNullable = false)
        {
            return dataType.GetDataTypeDescriptor(manager.GetHandle(dataType, isNullable, collection), manager);
        }

        /// <summary>
        /// Returns null for a null data type. Otherwise the cast requires a DataType subclass and
        /// throws InvalidCastException for any other IDataType.
        /// </summary>
        internal static DataTypeDescriptor GetDataTypeDescriptor(this IDataType dataType, DataTypeHandle handle, IDataTypeManager manager)
        {
            if (dataType == null)
                return null;

            return new DataTypeDescriptor(handle, (DataType)dataType, manager);
        }

        public static DataTypeHandle GetHandle(this Type type, bool collection = false, bool isNullable = false)
        {
            // No manager is used, so the value-type check inside GetHandle receives null. An
            // unmapped Type gives DataTypeHandle.Empty.
            return GetHandle(null, GetDataType(type), isNullable, collection);
        }

        public static DataTypeHandle GetHandle(this IDataTypeManager manager, Guid guid, bool collection = false, bool isNullable = false)
        {
            // The manager resolves the GUID, so any type it knows can be used here, not only the
            // built-in ones.
            IDataType dataType = manager.GetDataType(guid);

            return manager.GetHandle(dataType, isNullable, collection);
        }

        /// <summary>
        /// Builds a handle straight from its parts, with no lookup and no value-type check, so any
        /// GUID can be marked nullable. StandardDataTypes builds its static handles this way.
        /// </summary>
        public static DataTypeHandle GetRawHandle(Guid guid, bool collection, bool isNullable)
        {
            return new DataTypeHandle(guid, isNullable, collection);
        }

        public static DataTypeHandle GetHandle(this IDataTypeManager manager, IDataType dataType, bool isNullable = false, bool isCollection = false)
        {
            // The nullable flag is kept only when the data type reports itself as a value type, so
            // a nullable request for any other type yields a non-nullable handle. The collection
            // flag is always kept.
            return dataType == null ? DataTypeHandle.Empty : new DataTypeHandle(dataType.Guid, (dataType.IsValueType(manager) && isNullable), isCollection);
        }

        public static IDataType GetDataType(Type type)
        {
            // Checked first because object is not in PrimitiveTypes.
            if (type == typeof(object))
                return ObjectDataType;

            // Only an exact Type matches: typeof(int?) or List<int> finds no entry and returns
            // null.
            return PrimitiveTypes.Values.FirstOrDefault(t => t.ClrType == type);
        }

        public static IDataType GetDataType(Guid guid)
        {
            // The non-primitive types are tested before the table. An unknown GUID returns null.
            if (guid == DataTypeGuids.FileData)
                return FileDataType;
            if (guid == DataTypeGuids.FileLink)
                return FileLinkType;
            if (guid == DataTypeGuids.Report)
                return ReportType;
            if (IsVoid(guid))
                return VoidDataType;
            if (IsObject(guid))
                return ObjectDataType;

            return PrimitiveTypes.TryGetValue(guid, out var found) ? found : null;
        }

        public static IDataType GetDataType(this DataTypeHandle handle)
        {
            return GetDataType(handle.Guid);
        }

        /// <summary>
        /// Blank input gives DataTypeHandle.Empty. A name the regex rejects, or whose type is not a
        /// primitive, throws InvalidOperationException. A prefixed name gives Empty with the parsed
        /// parts set and type left null.
        /// </summary>
        public static DataTypeHandle GetDataTypeHandleBySerializationName(this string handleName, out (string prefix, string type, bool nullable, bool isList, bool isList2) parsedHandle, out IDataType type)
        {
            parsedHandle = default;
            type = null;

            if (string.IsNullOrWhiteSpace(handleName))
                return DataTypeHandle.Empty;

            // Trimming here lets the fixed-name switch below match ' void ' as well; the regex
            // itself also tolerates surrounding spaces.
            handleName = handleName.Trim();

            // Fixed names of non-primitive types are matched case-insensitively, but only bare.
            // 'void[]' skips this switch and goes through the regex and the primitive lookup.
            switch (handleName.ToLowerInvariant())
            {
                case "void":
                    return GetHandle(null, VoidDataType);
                case "report":
                    return GetHandle(null, ReportType);
                case "file:data":
                    return GetHandle(null, FileDataType);
                case "file:link":
                    return GetHandle(null, FileLinkType);
            }

            var match = TypeSerializationNameRegex.Match(handleName);

            if (!match.Success)
                throw new InvalidOperationException("Corrupted datatype name '" + handleName + "'");

            // A group that took no part has Success false and an empty Value, so a missing prefix
            // leaves prefix empty.
            parsedHandle = (match.Groups["prefix"]?.Value, match.Groups["type"].Value, match.Groups["nullable"].Success,
                match.Groups["list"].Success, match.Groups["list2"].Success);

            // types maybe with prefix
            if (!string.IsNullOrEmpty(parsedHandle.prefix)) // only internal types supported. always empty prefix
                return DataTypeHandle.Empty;

            var typeName = parsedHandle.type;

            // Compares the parsed name with each primitive entry's Name, ignoring case.
            type = PrimitiveTypes.Values.FirstOrDefault(x => x.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase));

            // 'byte[]' maps to the single ByteArray entry and 'byte[][]' to a collection of byte
            // arrays. The '?' marker is dropped on this path. This comparison with "byte" is exact
            // and case-sensitive.
            if (type?.Name == "byte" && parsedHandle.isList)
            {
                type = PrimitiveTypes[DataTypeGuids.ByteArray];
                return GetHandle(null, type, isCollection: parsedHandle.isList2);
            }

            if (type == null)
                throw new InvalidOperationException("Corrupted datatype name '" + handleName + "'. Can't find primitive type");

            // A '?' on a type that is not a value type is dropped inside GetHandle. The first '[]'
            // sets the collection flag, and a second '[]' has no effect here.
            return GetHandle(null, type, isNullable: parsedHandle.nullable, isCollection: parsedHandle.isList);

        }

        /// <summary>
        /// Yields descriptors, built with no manager, for each flag set in this order: primitives,
        /// nullable primitives, file data, file link, object, void, report.
        /// </summary>
        public static IEnumerable<DataTypeDescriptor> GetTypes(DataTypeClasses classes, bool collection = false)
        {
            if (classes.HasFlag(DataTypeClasses.Primitive))
            {
                // Sorted by Name because Dictionary enumeration order is not defined.
                var rows = GetPrimitiveTypes()
                    .OrderBy(t => t.Name);

                foreach (var row in rows)
                    yield return row.GetDataTypeDescriptor(collection);
            }

            if (classes.HasFlag(DataTypeClasses.PrimitiveNullable))
            {
                // Value-type entries are always included here, but reference entries only when
                // Primitive was not also requested, so they are not yielded twice. A reference
                // entry that reaches this loop still gets a non-nullable handle, because GetHandle
                // drops the flag.
                var rows = GetPrimitiveTypes(true, !classes.HasFlag(DataTypeClasses.Primitive)).OrderBy(t => t.Name);

                foreach (var row in rows)
                    yield return row.GetDataTypeDescriptor(collection, true);
            }

            if (classes.HasFlag(DataTypeClasses.FileData))
                yield return GetDataTypeDescriptor(null, FileDataType, collection);

            if (classes.HasFlag(DataTypeClasses.FileLink))
                yield return GetDataTypeDescriptor(null, FileLinkType, collection);

            if (classes.HasFlag(DataTypeClasses.Object))
                yield return ObjectDataType.GetDataTypeDescriptor(collection);

            if (classes.HasFlag(DataTypeClasses.Void))
                yield return GetDataTypeDescriptor(null, VoidDataType, collection);

            if (classes.HasFlag(DataTypeClasses.Report))
                yield return GetDataTypeDescriptor(null, ReportType, collection);
        }


        /// <summary>
        /// With both flags the table comes back whole; with one flag it is filtered by
        /// IsValueType(null); with neither, nothing is yielded.
        /// </summary>
        public static IEnumerable<ClrDataType> GetPrimitiveTypes(
            bool includeValueTypes = true,
            bool includeObjectTypes = true)
        {
            if (includeValueTypes && includeObjectTypes)
            {
                foreach (var row in PrimitiveTypes.Values)
                    yield return row;
            }
            else
            {
                foreach (var clrDataType in PrimitiveTypes.Values)
                {
                    if ((includeValueTypes && clrDataType.IsValueType(null)) ||
                        (includeObjectTypes && !clrDataType.IsValueType(null)))
                        yield return clrDataType;
                }
            }
        }

        public static ClrDataType GetClrDataType(this DataTypeHandle handle)
        {
            return GetClrDataType(handle.Guid);
        }

        /// <summary>
        /// Only primitive GUIDs and Object map to a ClrDataType. File data, file link, void, report
        /// and unknown GUIDs give null.
        /// </summary>
        public static ClrDataType GetClrDataType(Guid guid)
        {
            if (IsObject(guid))
                return ObjectDataType;

            PrimitiveTypes.TryGetValue(guid, out var dataType);

            return dataType;
        }

        /// <summary>
        /// Null when the GUID has no ClrDataType, for example FileData.
        /// </summary>
        public static Type GetClrType(this Guid guid)
        {
            var dataType = GetClrDataType(guid);
            if (dataType != null)
                return dataType.ClrType;

            return null;
        }

        /// <summary>
        /// This function considers conversion rules.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="handle">Handle of the consumer (Field)</param>
        /// <param name="linkHandle">Handle of the provider</param>
        /// <param name="ignoreNullable">Ignore nullability property.</param>
        /// <param name="ignoreIsCollection">Ignore IsCollection/IsArray property.</param>
        /// <returns></returns>
        public static bool IsAssignableFrom(this IDataTypeManager manager, DataTypeHandle handle, DataTypeHandle linkHandle, bool ignoreNullable, bool ignoreIsCollection)
        {
            // Equal handles pass at once, even for types outside the CLR table such as FileData.
            if (linkHandle.Equals(handle))
                return true;

            if (!ignoreIsCollection)
            {
                if (handle.IsCollection != linkHandle.IsCollection)
                    return false;
            }

            if (!ignoreNullable)
            {
                if (handle.IsNullable != linkHandle.IsNullable)
                    return false;
            }

            // Reached only when the flags match or the differing flag is ignored, so Int against
            // nullable Int with ignoreNullable set returns true here.
            if (linkHandle.Guid == handle.Guid)
                return true;

            var baseType = handle.GetClrDataType();
            if (baseType == null)
                return false;

            var linkType = linkHandle.GetClrDataType();
            if (linkType == null)
                return false;

            // Uses reflection assignability, which has no numeric widening. A consumer of Object
            // with a provider of Int passes, because object is assignable from int, but a consumer
            // of Long with a provider of Int fails.
            if (!baseType.ClrType.IsAssignableFrom(linkType.ClrType))
                return false;

            return ignoreNullable || !baseType.IsValueType(manager) || handle.IsNullable || !linkHandle.IsNullable;
        }

        /// <summary>
        /// This function considers conversion rules.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="handle"></param>
        /// <param name="linkHandle"></param>
        /// <returns></returns>
        public static bool IsEquatable(this IDataTypeManager manager, DataTypeHandle handle, DataTypeHandle linkHandle)
        {
            // Nullable and collection flags are not compared. Int against a nullable Int
            // collection reaches the CLR check and passes because both map to Int32; handles of
            // non-CLR types can only match through Equals.
            if (linkHandle.Equals(handle))
                return true;

            var baseType = handle.GetClrDataType();
            if (baseType == null)
                return false;

            var linkType = linkHandle.GetClrDataType();
            if (linkType == null)
                return false;

            return baseType.ClrType.IsAssignableFrom(linkType.ClrType);
        }


        #region Validations

        /// <summary>
        /// Classifies by GUID alone: the nullable flag only separates primitive from nullable
        /// primitive, and the collection flag is ignored.
        /// </summary>
        public static DataTypeClasses GetDataTypeClass(DataTypeHandle handle)
        {
            if (handle.IsEmpty)
                return DataTypeClasses.None;

            // Object is not in the primitive table, so it falls through to its own check further
            // down.
            if (handle.IsClrType())
                return handle.IsNullable ? DataTypeClasses.PrimitiveNullable : DataTypeClasses.Primitive;

            if (handle.IsFileLink())
                return DataTypeClasses.FileLink;

            if (handle.IsFileData())
                return DataTypeClasses.FileData;

            if (handle.IsObject())
                return DataTypeClasses.Object;

            if (handle.IsVoid())
                return DataTypeClasses.Void;

            if (handle.IsReportType())
                return DataTypeClasses.Report;

            return DataTypeClasses.None;
        }

        public static bool IsFileLink(this IDataType handle)
        {
            return handle.Guid == DataTypeGuids.FileLink;
        }

        public static bool IsFileLink(this DataTypeHandle handle)
        {
            return handle.Guid == DataTypeGuids.FileLink;
        }

        public static bool IsReportType(this DataTypeHandle handle)
        {
            return handle.Guid == DataTypeGuids.Report;
        }

        public static bool IsFileLink(this ITyped member)
        {
            return member.DataTypeKey == DataTypeGuids.FileLink;
        }

        public static bool IsFileData(this IDataType handle)
        {
            return handle.Guid == DataTypeGuids.FileData;
        }

        public static bool IsFileData(this DataTypeHandle handle)
        {
            return handle.Guid == DataTypeGuids.FileData;
        }

        public static bool IsFileData(this ITyped member)
        {
            return member.DataTypeKey == DataTypeGuids.FileData;
        }

        public static bool IsObject(this IDataType handle)
        {
            return IsObject(handle.Guid);
        }

        public static bool IsObject(this DataTypeHandle handle)
        {
            return IsObject(handle.Guid);
        }

        /// <summary>
        /// Returns false for a null member instead of throwing.
        /// </summary>
        public static bool IsObject(this ITyped member)
        {
            return member != null && IsObject(member.DataTypeKey);
        }

        public static bool IsObject(this Guid key)
        {
            return key == DataTypeGuids.Object;
        }

        public static bool IsVoid(this IDataType handle)
        {
            return IsVoid(handle.Guid);
        }

        public static bool IsVoid(this DataTypeHandle handle)
        {
            return IsVoid(handle.Guid);
        }

        /// <summary>
        /// Returns false for a null member instead of throwing.
        /// </summary>
        public static bool IsVoid(this ITyped member)
        {
            return member != null && IsVoid(member.DataTypeKey);
        }

        public static bool IsVoid(Guid key)
        {
            return key == DataTypeGuids.Void;
        }

        /// <summary>
        /// Returns false for a null data type instead of throwing.
        /// </summary>
        public static bool IsClrType(this IDataType handle)
        {
            return handle != null && IsClrType(handle.Guid);
        }

        public static bool IsClrType(this DataTypeHandle handle)
        {
            return IsClrType(handle.Guid);
        }

        public static bool IsClrType(this ITyped member)
        {
            return IsClrType(member.DataTypeKey);
        }

        public static bool IsClrType(Guid dataTypeKey)
        {
            return PrimitiveTypes.ContainsKey(dataTypeKey);
        }

        public static bool IsCaseSensitiveAware(this DataTypeHandle handle)
        {
            return IsCaseSensitiveAware(handle.Guid);
        }

        /// <summary>
        /// True only for the String and Char GUIDs. Nullability lives in the handle's flag, so no
        /// separate nullable key is needed.
        /// </summary>
        public static bool IsCaseSensitiveAware(Guid dataTypeKey)
        {
            return dataTypeKey == DataTypeGuids.String || dataTypeKey == DataTypeGuids.Char;
        }

        public static bool IsCaseSensitiveAware(this Type dataType)
        {
            // Lists Char? explicitly because a Type, unlike a handle, carries nullability itself.
            return dataType == typeof(String) || dataType == typeof(Char) || dataType == typeof(Char?);
        }
        #endregion

    }
}
