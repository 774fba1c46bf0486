/*
 * Maps the free-form datatype strings used by MCP authoring tools to datatype Guids and back.
 * Resolve tries, in order: blank input (treated as string), a literal Guid, a fixed table of
 * CLR-style aliases, and then the module's enums and custom types. If none of these match, it
 * throws an McpToolException that lists the module's enums. ResolveName goes the other way and
 * returns a canonical name, or a Guid string that Resolve can parse again. The enum-name helpers
 * handle the "enum:" prefix and the "Enum" suffix convention that enum lookup also tolerates.
 */
using System;
using System.Linq;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal static class McpDataTypeResolver
{
    /// <summary>Name used to resolve enum datatypes: explicit <c>enum:EnumName</c> prefix.</summary>
    public static bool TryGetExplicitEnumName(string type, out string enumName)
    {
        // The out value is always assigned, so callers get an empty name on every false return.
        enumName = string.Empty;
        if (string.IsNullOrWhiteSpace(type))
        {
            return false;
        }

        var normalized = type.Trim();
        const string enumPrefix = "enum:";
        // The prefix match ignores case, so " Enum: State " gives "State"; a bare "enum:" returns
        // false because the trimmed remainder is empty.
        if (!normalized.StartsWith(enumPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        enumName = normalized[enumPrefix.Length..].Trim();
        return !string.IsNullOrWhiteSpace(enumName);
    }

    /// <summary>Ensures the enum type name ends with <c>Enum</c> (e.g. StateEnum).</summary>
    public static string NormalizeEnumTypeName(string enumName)
    {
        // A null or blank name comes back as an empty string rather than "Enum". The suffix check
        // ignores case, so "stateenum" is returned unchanged while "State" becomes "StateEnum".
        enumName = (enumName ?? string.Empty).Trim();
        if (string.IsNullOrWhiteSpace(enumName))
        {
            return enumName;
        }

        if (!enumName.EndsWith("Enum", StringComparison.OrdinalIgnoreCase))
        {
            return enumName + "Enum";
        }

        return enumName;
    }

    public static Guid Resolve(Module? module, string type)
    {
        if (string.IsNullOrWhiteSpace(type))
        {
            return DataTypeGuids.String;
        }

        var normalized = type.Trim();
        // Any Guid in a format Guid.TryParse accepts passes through without checking that it
        // exists in the module. This also lets the "D"-format fallback from ResolveName
        // round-trip.
        if (Guid.TryParse(normalized, out var parsedGuid))
        {
            return parsedGuid;
        }

        // Only the alias table uses the lowercased key. Module lookups also get the trimmed
        // original so names keep their casing.
        var key = normalized.ToLowerInvariant();

        if (TryResolveClr(key, out var clrGuid))
        {
            return clrGuid;
        }

        // With a null module, only blank input, Guids and CLR aliases can resolve; anything else
        // falls through to the exception.
        if (module is not null && TryResolveModuleType(module, normalized, key, out var moduleGuid))
        {
            return moduleGuid;
        }

        // The message lists enum names sorted, but the availableEnums detail array keeps the
        // module's own order.
        throw new McpToolException(
            "UnknownDataType",
            $"Datatype '{type}' is not recognized. Use CLR names (e.g. int32, boolean, datetimeoffset), file:link, file:data, or enum:EnumName (Enums live under Types → Enums via cc_create_enum — not as entities). Available enums: {FormatAvailableEnums(module)}.",
            new { dataType = type, availableEnums = module?.Enums.Select(e => e.Name).ToArray() ?? Array.Empty<string>() });
    }

    private static string FormatAvailableEnums(Module? module)
    {
        if (module?.Enums is null || module.Enums.Count == 0)
        {
            return "(none)";
        }

        // Sorting ignores case so the list reads alphabetically regardless of how enums were
        // named.
        return string.Join(", ", module.Enums.Select(e => e.Name).OrderBy(n => n, StringComparer.OrdinalIgnoreCase));
    }

    public static string ResolveName(Guid dataTypeKey, Module? module = null)
    {
        // Aliases collapse to one canonical name, so a Guid resolved from "money" or "percent"
        // comes back as "decimal", and one from "date" comes back as "datetime".
        if (dataTypeKey == DataTypeGuids.String) return "string";
        if (dataTypeKey == DataTypeGuids.Int) return "int32";
        if (dataTypeKey == DataTypeGuids.Long) return "int64";
        if (dataTypeKey == DataTypeGuids.Short) return "int16";
        if (dataTypeKey == DataTypeGuids.UShort) return "uint16";
        if (dataTypeKey == DataTypeGuids.Byte) return "byte";
        if (dataTypeKey == DataTypeGuids.SByte) return "sbyte";
        if (dataTypeKey == DataTypeGuids.UInt) return "uint32";
        if (dataTypeKey == DataTypeGuids.ULong) return "uint64";
        if (dataTypeKey == DataTypeGuids.Bool) return "boolean";
        if (dataTypeKey == DataTypeGuids.Char) return "char";
        if (dataTypeKey == DataTypeGuids.Decimal) return "decimal";
        if (dataTypeKey == DataTypeGuids.Double) return "double";
        if (dataTypeKey == DataTypeGuids.Float) return "float";
        if (dataTypeKey == DataTypeGuids.Guid) return "guid";
        if (dataTypeKey == DataTypeGuids.DateTime) return "datetime";
        if (dataTypeKey == DataTypeGuids.DateTimeOffset) return "datetimeoffset";
        if (dataTypeKey == DataTypeGuids.TimeSpan) return "timespan";
        if (dataTypeKey == DataTypeGuids.ByteArray) return "binary";
        if (dataTypeKey == DataTypeGuids.FileData) return "file:data";
        if (dataTypeKey == DataTypeGuids.FileLink) return "file:link";

        if (module is not null)
        {
            // Enums are checked before custom types, so if the same Guid appears in both, the
            // enum: form wins.
            var enumType = module.Enums.FirstOrDefault(e => e.Guid == dataTypeKey);
            if (enumType is not null) return $"enum:{enumType.Name}";

            var customType = module.CustomTypes.FirstOrDefault(t => t.Guid == dataTypeKey);
            if (customType is not null) return $"custom:{customType.Name}";
        }

        // The unknown Guid is returned in hyphenated "D" form so it can be fed back to Resolve.
        return dataTypeKey.ToString("D");
    }

    private static bool TryResolveClr(string normalized, out Guid guid)
    {
        // Guid.Empty doubles as the "no match" marker, so none of the aliases may map to it. The
        // "?" variants accept nullable spellings but resolve to the same non-nullable Guid.
        guid = normalized switch
        {
            "string" or "str" or "text" or "longtext" or "multilinetext" or "multiline" => DataTypeGuids.String,
            "int" or "int32" or "int32?" or "integer" => DataTypeGuids.Int,
            "long" or "int64" or "int64?" => DataTypeGuids.Long,
            "short" or "int16" or "int16?" => DataTypeGuids.Short,
            "ushort" or "uint16" or "uint16?" => DataTypeGuids.UShort,
            "byte" or "uint8" => DataTypeGuids.Byte,
            "sbyte" or "int8" => DataTypeGuids.SByte,
            "uint" or "uint32" or "uint32?" => DataTypeGuids.UInt,
            "ulong" or "uint64" or "uint64?" => DataTypeGuids.ULong,
            "bool" or "boolean" => DataTypeGuids.Bool,
            "char" or "character" => DataTypeGuids.Char,
            "money" or "currency" or "decimal" or "percent" => DataTypeGuids.Decimal,
            "double" => DataTypeGuids.Double,
            "float" or "single" => DataTypeGuids.Float,
            "guid" or "uuid" => DataTypeGuids.Guid,
            "date" or "datetime" or "dateonly" => DataTypeGuids.DateTime,
            "datetimeoffset" or "datetimeoffset?" => DataTypeGuids.DateTimeOffset,
            "time" or "timespan" or "duration" => DataTypeGuids.TimeSpan,
            "binary" or "bytea" or "byte[]" or "bytearray" => DataTypeGuids.ByteArray,
            "file" or "filedata" or "file:data" => DataTypeGuids.FileData,
            "link" or "filelink" or "file:link" => DataTypeGuids.FileLink,
            "object" => DataTypeGuids.Object,
            _ => Guid.Empty,
        };

        return guid != Guid.Empty;
    }

    private static bool TryResolveModuleType(Module module, string original, string normalized, out Guid guid)
    {
        guid = Guid.Empty;

        // The prefix is tested on the lowercased key, but the name is sliced from the original,
        // which has the same length, so its casing survives. Enum names are trimmed later; custom
        // names after "custom:" are compared untrimmed.
        if (normalized.StartsWith("enum:", StringComparison.Ordinal))
        {
            var name = original["enum:".Length..];
            return TryResolveEnum(module, name, out guid);
        }

        if (normalized.StartsWith("custom:", StringComparison.Ordinal))
        {
            var name = original["custom:".Length..];
            return TryResolveCustom(module, name, out guid);
        }

        // An unprefixed name is tried as an enum first, so an enum and a custom type sharing a
        // name resolve to the enum.
        if (TryResolveEnum(module, original, out guid))
        {
            return true;
        }

        return TryResolveCustom(module, original, out guid);
    }

    private static bool TryResolveEnum(Module module, string enumName, out Guid guid)
    {
        enumName = (enumName ?? string.Empty).Trim();
        if (string.IsNullOrWhiteSpace(enumName))
        {
            guid = Guid.Empty;
            return false;
        }

        // A case-insensitive exact name match wins outright, before any suffix tolerance.
        var exact = module.Enums.FirstOrDefault(e =>
            string.Equals(e.Name, enumName, StringComparison.OrdinalIgnoreCase));
        if (exact is not null)
        {
            guid = exact.Guid;
            return true;
        }

        var withSuffix = enumName.EndsWith("Enum", StringComparison.OrdinalIgnoreCase)
            ? enumName
            : enumName + "Enum";
        // The Length > 4 guard keeps the input "Enum" from being reduced to an empty name. For
        // "StateEnum", withSuffix is "StateEnum" and withoutSuffix is "State"; for "State", they
        // are "StateEnum" and "State".
        var withoutSuffix = enumName.EndsWith("Enum", StringComparison.OrdinalIgnoreCase) && enumName.Length > 4
            ? enumName[..^4]
            : enumName;

        var suffixMatches = module.Enums
            .Where(e =>
                string.Equals(e.Name, withSuffix, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(e.Name, withoutSuffix, StringComparison.OrdinalIgnoreCase))
            .Distinct()
            .ToArray();

        // Exactly one match is required. If several distinct enum objects carry matching names,
        // the lookup fails rather than picking one.
        if (suffixMatches.Length == 1)
        {
            guid = suffixMatches[0].Guid;
            return true;
        }

        guid = Guid.Empty;
        return false;
    }

    private static bool TryResolveCustom(Module module, string customName, out Guid guid)
    {
        var customType = module.CustomTypes.FirstOrDefault(t =>
            string.Equals(t.Name, customName, StringComparison.OrdinalIgnoreCase));

        if (customType is null)
        {
            guid = Guid.Empty;
            return false;
        }

        guid = customType.Guid;
        return true;
    }
}
