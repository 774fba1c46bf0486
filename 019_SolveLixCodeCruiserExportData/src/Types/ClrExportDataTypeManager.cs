/*
 * Maps each data type to the C# namespaces that generated code must import, and to the C# text
 * that names the type. GetUsing picks namespaces by the descriptor's data type class and reads
 * most of them from the injected ICommonUsings. It recurses into key fields and generic arguments,
 * so a composite type pulls in everything it is built from. GetTypeCodeName handles reports as a
 * special case, then joins the normalized descriptor code name with generic arguments named
 * through the virtual GetTypeCodeName, so subclass overrides also apply to arguments. Null
 * namespaces may be yielded; ExportDataTypeManager.GetUsings drops empty entries and duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Types;

using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    public abstract class ClrExportDataTypeManager : ExportDataTypeManager
    {
        protected ClrExportDataTypeManager(IDataTypeManager manager, ICommonUsings usings) : base(manager)
        {
            Usings = usings;
        }

        /// <summary>
        /// Source for the entity, file, enum and custom type namespaces; when one of its values is
        /// null, the using yielded from it is discarded later.
        /// </summary>
        protected ICommonUsings Usings { get; private set; }

        /// <summary>
        /// Runs as an iterator, so the descriptor lookup, and any exception for an unlisted class,
        /// happen only when the result is enumerated, not when the method is called.
        /// </summary>
        protected override IEnumerable<string> GetUsing(DataTypeHandle handle)
        {
            var descriptor = Manager.GetDataTypeDescriptor(handle);
            if (descriptor == null) yield break;

            switch (descriptor.GetDataTypeClass())
            {
                case DataTypeClasses.None:
                    break;
                case DataTypeClasses.Void:
                    break;
                case DataTypeClasses.Object:
                    break;
                case DataTypeClasses.Report:
                    break;
                case DataTypeClasses.PrimitiveNullable:
                case DataTypeClasses.Primitive:
                    // Only Guid, DateTime, DateTimeOffset and TimeSpan add System; every other
                    // primitive yields null, which GetUsings filters out.
                    yield return GetPrimitiveDataTypeNamespace((ClrDataType) descriptor.Type);
                    break;
                case DataTypeClasses.Entity:
                case DataTypeClasses.DataObject:
                case DataTypeClasses.DataQuery:
                case DataTypeClasses.ExternalSourceDataObject:
                    yield return Usings.Entities;
                    break;
                case DataTypeClasses.FileData:
                    yield return Usings.FileData;
                    break;
                case DataTypeClasses.FileLink:
                    yield return Usings.FileLink;
                    break;
                case DataTypeClasses.EnumNullable:
                case DataTypeClasses.Enum:
                    yield return Usings.EnumTypes;
                    break;
                case DataTypeClasses.Custom:
                case DataTypeClasses.CustomNullable:
                    yield return Usings.CustomTypes;
                    break;
                case DataTypeClasses.DataObjectKey:
                case DataTypeClasses.DataQueryKey:
                case DataTypeClasses.EntityKey:
                case DataTypeClasses.ExternalSourceDataObjectKey:
                case DataTypeClasses.DataObjectKeyNullable:
                case DataTypeClasses.DataQueryKeyNullable:
                case DataTypeClasses.ExternalSourceDataObjectKeyNullable:
                case DataTypeClasses.EntityKeyNullable:
                    var keyType = (IEntityKeyDataType) descriptor.Type;
                    // A key type whose entity has no key contributes only a null, which GetUsings
                    // drops.
                    if (!keyType.Entity.HasKey)
                    {
                        yield return null;
                        break;
                    }

                    // Composite keys need the entity key namespace in addition to whatever the
                    // first key field's type requires.
                    if (keyType.Entity.HasMultiKey)
                        yield return Usings.EntityKeys;

                    // Only the first key field is examined; its type is resolved through Manager
                    // and fed back into GetUsing, so a key whose first field is a Guid adds
                    // System.
                    foreach (var u in GetUsing(keyType.Entity.Key.Fields.First().GetDataType(Manager)))
                        yield return u;
                    break;
                case DataTypeClasses.Advanced:
                    var advType = (AdvDataType) descriptor.Type;
                    // The advanced type's own namespace comes from its key name, then each generic
                    // argument is resolved recursively, so Task with a primitive DateTime argument
                    // yields System.Threading.Tasks and System.
                    yield return GetAdvancedDataTypeUsing(advType.Key.Name);

                    foreach (var arg in advType.GenericArgs)
                    foreach (var u in GetUsing(arg))
                        yield return u;
                    break;
                default:
                    // A class with no case here throws during enumeration instead of silently
                    // contributing nothing.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override string GetTypeCodeName(DataTypeHandle handle)
        {
            // Empty handles and handles without a descriptor both fall back to "object".
            if (handle.IsEmpty) return FallbackClrTypeCodeName;

            var descriptor = Manager.GetDataTypeDescriptor(handle);
            if (descriptor == null) return FallbackClrTypeCodeName;

            // Reports bypass the descriptor code name and get fully qualified global:: names,
            // wrapped in ICollection when the handle is a collection.
            if (descriptor.GetDataTypeClass() == DataTypeClasses.Report)
                return handle.IsCollection
                    ? "global::System.Collections.Generic.ICollection<global::BusinessFramework.Contracts.Reporting.Report>"
                    : "global::BusinessFramework.Contracts.Reporting.Report";

            var name = descriptor.GetCodeName();

            // For an advanced type this is a bracketed list such as "<string>", built from each
            // argument's own type name; for any other type it is empty, and normalizing leaves it
            // empty.
            var genericArgs = this.GetClrGenericArgsCodeName(handle);

            var normalized = NormalizeTypeCodeName(name);
            genericArgs = NormalizeTypeCodeName(genericArgs);

            // A code name "Task" with one argument named "string" yields "Task<string>".
            return normalized + genericArgs;
        }

        /// <summary>
        /// Virtual so derived managers can recognize more advanced type names; an unrecognized name
        /// throws, and that exception surfaces while GetUsing is being enumerated.
        /// </summary>
        protected virtual string GetAdvancedDataTypeUsing(string name)
        {
            switch (name)
            {
                case "DomainActionResult":
                    return "BusinessFramework.Contracts.Actions";
                case "Task":
                    return "System.Threading.Tasks";
                default:
                    throw new ArgumentOutOfRangeException(nameof(name), $"Unknown advanced type {name}");
            }
        }

        private static string GetPrimitiveDataTypeNamespace(ClrDataType dataType)
        {
            if (dataType.Guid == DataTypeGuids.Guid || dataType.Guid == DataTypeGuids.DateTime ||
                dataType.Guid == DataTypeGuids.DateTimeOffset || dataType.Guid == DataTypeGuids.TimeSpan)
                return "System";

            return null;
        }
    }

    public static class ClrExportDataTypeManagerExtensions
    {
        /// <summary>
        /// Builds the generic argument suffix used by GetTypeCodeName; each argument goes back
        /// through manager.GetTypeCodeName, so nested generics resolve recursively. Returns an
        /// empty string, never null, for empty handles, missing descriptors and non-generic types.
        /// </summary>
        public static string GetClrGenericArgsCodeName(this IExportDataTypeManager manager, DataTypeHandle handle)
        {
            if (handle.IsEmpty)
                return string.Empty;

            var descriptor = manager.Manager.GetDataTypeDescriptor(handle);
            if (descriptor == null)
                return string.Empty;

            var advType = descriptor.Type as AdvDataType;
            if (advType != null && advType.GenericArgs.Count > 0)
                return $"<{string.Join(", ", advType.GenericArgs.Select(manager.GetTypeCodeName))}>";

            return string.Empty;
        }
    }
}
