/*
 * Converts loosely typed values produced by JSON deserialization into CLR values for a
 * DataTypeHandle. ConvertJsonDeserializedValue is the entry point. With an IDataTypeManager it
 * first tries to resolve enums: member GUID strings, numbers matched against member constants, and
 * an optional caller fallback. It then works through a chain of checks for primitive types, GUID
 * types resolved through their base-type chains, and date types. Boxed CLR numbers go through JSON
 * text and re-enter the method, and numbers that match no rule default to Int. The private Try
 * helpers report success through a bool and an out value, so a failed match lets the caller try
 * the next rule.
 */
using System;
using System.Globalization;
using System.Text.Json;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization;

public static class JsonSerializationExtensions
{
    /// <summary>
    /// True when values of this handle are CLR <see cref="Guid"/>s — either the primitive
    /// <c>System.Guid</c> (<see cref="DataTypeGuids.Guid"/>) or an enum/alias chain derived from it.
    /// </summary>
    private static bool ResolvesToClrGuid(IDataTypeManager? manager, DataTypeHandle dataType)
    {
        // A direct match needs no manager lookup, so plain Guid handles resolve even when no
        // manager is passed.
        if (dataType.Guid == DataTypeGuids.Guid)
            return true;

        if (manager is null)
            return false;

        // Walks from the handle's type up through BaseDataTypeKey links. For example, an alias
        // whose base is Guid returns true on the second step. A key the manager does not know ends
        // the walk with false.
        var current = manager.GetDataType(dataType.Guid);
        while (current != null)
        {
            if (current.Guid == DataTypeGuids.Guid)
                return true;

            if (!current.BaseDataTypeKey.HasValue)
                return false;

            current = manager.GetDataType(current.BaseDataTypeKey.Value);
        }

        return false;
    }

    /// <summary>
    /// Deserializes a JsonElement?
    /// </summary>
    /// <exception cref="JsonException"></exception>
    public static object? ConvertJsonDeserializedValue(this DataTypeHandle dataType, object? value, IDataTypeManager? manager = null, Func<string, object?>? enumMemberGuidFallback = null)
    {
        // A null input maps to null for every data type, non-nullable ones included.
        if (value is null)
            return null;

        if (value is JsonElement typedJsonElement)
        {
            var reader = typedJsonElement;

            // Custom enum handling
            if (manager is not null)
            {
                // Enum data types are settled entirely inside this block: each path either returns
                // or throws, so an enum never reaches the primitive checks below.
                if (manager.GetDataType(dataType.Guid) is EnumDataType enumDataType)
                {
                    // A string is treated as a member GUID; TryDeserializeEnumMemberConstant may
                    // also consult the fallback callback.
                    if (reader.ValueKind == JsonValueKind.String &&
                        TryDeserializeEnumMemberConstant(manager, dataType, reader.GetString(), enumMemberGuidFallback, out var enumMemberValue))
                        return enumMemberValue;

                    // Interop: when the input is prop-grid-compatible (numeric cell like 0) and the enum
                    // declared member constants, accept the numeric by resolving the matching constant.
                    if (reader.ValueKind == JsonValueKind.Number &&
                        TryDeserializeEnumMemberFromNumeric(enumDataType, reader, out var numericMemberValue))
                        return numericMemberValue;

                    // Reached only when no member constant equals the number. For example, JSON 7
                    // on an enum with base Long and no constant 7 recurses with Long and yields
                    // 7L.
                    if (reader.ValueKind == JsonValueKind.Number)
                    {
                        // Letterboxed: enum has no member constants and its underlying primitive is numeric —
                        // re-resolve against the primitive so 1 → Int literal, 99 → Long literal, etc.
                        if (enumDataType.BaseDataTypeKey is { } underlying)
                            return ConvertJsonDeserializedValue(new DataTypeHandle(underlying), reader, manager, enumMemberGuidFallback);

                        // No base type registered: fall back to Int as the prop-grid default.
                        return ConvertJsonDeserializedValue(StandardDataTypes.Int, reader, manager, enumMemberGuidFallback);
                    }

                    // Any other token kind, such as a boolean, object, array or JSON null, is
                    // rejected for enums.
                    throw new JsonException($"Can't deserialize JSON value for datatype (value: {reader}).");
                }
            }

            // For a non-enum type, TryDeserializeEnumMemberConstant skips GUID matching and only
            // asks the fallback callback. So, given a manager and a callback, any non-blank string
            // the callback maps to non-null wins before primitive parsing, even for String.
            if (manager is not null && reader.ValueKind == JsonValueKind.String &&
                TryDeserializeEnumMemberConstant(manager, dataType, reader.GetString(), enumMemberGuidFallback, out var enumMemberValueFallback))
                return enumMemberValueFallback;

            // A number on a primitive type is first matched against the constants of any enum
            // backed by that primitive. A matched constant's value is returned instead of a plain
            // parse.
            if (manager is not null && reader.ValueKind == JsonValueKind.Number &&
                TryDeserializeEnumMemberFromNumericPrimitiveBacking(manager, dataType, reader, out var numericEnumValueFallback))
                return numericEnumValueFallback;

            // Primitive datatypes
            if (dataType == StandardDataTypes.Bool || dataType == StandardDataTypes.Bool_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => bool.TryParse(reader.GetString(), out var bool_parsed_value) ? bool_parsed_value : throw new JsonException("Invalid format for boolean."),
                    JsonValueKind.True or JsonValueKind.False => reader.GetBoolean(),
                    _ => throw new JsonException("Invalid token type.")
                };

            // GetString returns null for JSON null and throws InvalidOperationException for
            // numbers, booleans, objects and arrays.
            if (dataType == StandardDataTypes.String)
                return reader.GetString();

            // Each integral branch accepts a numeric token or a numeric string. A number out of
            // range or with a fraction makes the JsonElement getter throw FormatException rather
            // than JsonException; for example, 300 for Byte.
            if (dataType == StandardDataTypes.Byte || dataType == StandardDataTypes.Byte_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => byte.TryParse(reader.GetString(), out var byte_parsed_value) ? byte_parsed_value : throw new JsonException("Invalid format for byte."),
                    JsonValueKind.Number => reader.GetByte(),
                    _ => throw new JsonException("Invalid token type.")
                };

            if (dataType == StandardDataTypes.Short || dataType == StandardDataTypes.Short_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => short.TryParse(reader.GetString(), out var short_parsed_value) ? short_parsed_value : throw new JsonException("Invalid format for short."),
                    JsonValueKind.Number => reader.GetInt16(),
                    _ => throw new JsonException("Invalid token type.")
                };

            // For example, "42" and 42 both give int 42, while 42.5 throws FormatException from
            // GetInt32.
            if (dataType == StandardDataTypes.Int || dataType == StandardDataTypes.Int_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => int.TryParse(reader.GetString(), out var int_parsed_value) ? int_parsed_value : throw new JsonException("Invalid format for integer."),
                    JsonValueKind.Number => reader.GetInt32(),
                    _ => throw new JsonException("Invalid token type.")
                };

            if (dataType == StandardDataTypes.Long || dataType == StandardDataTypes.Long_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => long.TryParse(reader.GetString(), out var long_parsed_value) ? long_parsed_value : throw new JsonException("Invalid format for long."),
                    JsonValueKind.Number => reader.GetInt64(),
                    _ => throw new JsonException("Invalid token type.")
                };

            if (dataType == StandardDataTypes.SByte || dataType == StandardDataTypes.SByte_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => sbyte.TryParse(reader.GetString(), out var sbyte_parsed_value) ? sbyte_parsed_value : throw new JsonException("Invalid format for sbyte."),
                    JsonValueKind.Number => reader.GetSByte(),
                    _ => throw new JsonException("Invalid token type.")
                };

            if (dataType == StandardDataTypes.UShort || dataType == StandardDataTypes.UShort_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => ushort.TryParse(reader.GetString(), out var ushort_parsed_value) ? ushort_parsed_value : throw new JsonException("Invalid format for ushort."),
                    JsonValueKind.Number => reader.GetUInt16(),
                    _ => throw new JsonException("Invalid token type.")
                };

            if (dataType == StandardDataTypes.UInt || dataType == StandardDataTypes.UInt_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => uint.TryParse(reader.GetString(), out var uint_parsed_value) ? uint_parsed_value : throw new JsonException("Invalid format for uint."),
                    JsonValueKind.Number => reader.GetUInt32(),
                    _ => throw new JsonException("Invalid token type.")
                };

            if (dataType == StandardDataTypes.ULong || dataType == StandardDataTypes.ULong_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => ulong.TryParse(reader.GetString(), out var ulong_parsed_value) ? ulong_parsed_value : throw new JsonException("Invalid format for ulong."),
                    JsonValueKind.Number => reader.GetUInt64(),
                    _ => throw new JsonException("Invalid token type.")
                };

            // String parsing uses the invariant culture, so "1.5" reads the same on every
            // machine.
            if (dataType == StandardDataTypes.Decimal || dataType == StandardDataTypes.Decimal_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => decimal.TryParse(reader.GetString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var decimal_parsed_value) ? decimal_parsed_value : throw new JsonException("Invalid format for decimal."),
                    JsonValueKind.Number => reader.GetDecimal(),
                    _ => throw new JsonException("Invalid token type.")
                };

            // NumberStyles.Float allows exponents, which the decimal branch's NumberStyles.Number
            // does not, so "1e3" parses here as 1000 but fails as decimal. AllowThousands lets
            // "1,000.5" read as 1000.5.
            if (dataType == StandardDataTypes.Float || dataType == StandardDataTypes.Float_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => float.TryParse(reader.GetString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var float_parsed_value) ? float_parsed_value : throw new JsonException("Invalid format for float."),
                    JsonValueKind.Number => reader.GetSingle(),
                    _ => throw new JsonException("Invalid token type.")
                };

            // Uses the same string rules as the Float branch.
            if (dataType == StandardDataTypes.Double || dataType == StandardDataTypes.Double_Nullable)
                return reader.ValueKind switch
                {
                    JsonValueKind.String => double.TryParse(reader.GetString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var double_parsed_value) ? double_parsed_value : throw new JsonException("Invalid format for double."),
                    JsonValueKind.Number => reader.GetDouble(),
                    _ => throw new JsonException("Invalid token type.")
                };

            // True for Guid and for types whose base chain reaches Guid. A string goes through
            // Guid.TryParse; any other token goes to GetGuid, which throws for non-strings.
            if (ResolvesToClrGuid(manager, dataType))
            {
                if (reader.ValueKind == JsonValueKind.String)
                    return Guid.TryParse(reader.GetString(), out var guid) ? guid : throw new JsonException("Invalid format for Guid.");
                return reader.GetGuid();
            }

            // GetDateTime and GetDateTimeOffset accept only ISO 8601 strings, so numbers, JSON
            // null or differently formatted dates throw.
            if (dataType == StandardDataTypes.DateTime || dataType == StandardDataTypes.DateTime_Nullable)
                return reader.GetDateTime();

            if (dataType == StandardDataTypes.DateTimeOffset || dataType == StandardDataTypes.DateTimeOffset_Nullable)
                return reader.GetDateTimeOffset();
        }
        else if (manager is not null && value is string stringValue && TryDeserializeEnumMemberConstant(manager, dataType, stringValue, enumMemberGuidFallback, out var parsedEnumMemberValue))
            return parsedEnumMemberValue;
        else if (value is string jsonString)
        {
            // A plain CLR string gets the same enum lookup first; after that, only Guid and String
            // types accept it, and any other type falls through to the final JsonException.
            if (ResolvesToClrGuid(manager, dataType))
                return Guid.TryParse(jsonString, out var guid) ? guid : throw new JsonException("Invalid format for Guid.");
            if (dataType == StandardDataTypes.String)
                return jsonString;
        }

        // Try to check as a JsonObject
        if (value is JsonElement jsonElement)
        {
            // A JsonElement that matched no branch above, such as a number for an unlisted type,
            // is read as Int, so 5 becomes int 5. Other kinds reach the throw below.
            if (jsonElement.ValueKind == JsonValueKind.Number)
                return ConvertJsonDeserializedValue(StandardDataTypes.Int, jsonElement, manager, enumMemberGuidFallback);
        }

        // Boxed CLR numbers are written as JSON text and parsed back so they reuse the JsonElement
        // rules. For example, (long)7 for Int becomes "7" and then int 7.
        if (value is byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal)
        {
            // Clone detaches the element from the document, which the using disposes when this
            // method returns.
            using var json = JsonDocument.Parse(JsonSerializer.Serialize(value));
            return ConvertJsonDeserializedValue(dataType, json.RootElement.Clone(), manager, enumMemberGuidFallback);
        }

        throw new JsonException($"Can't deserialize JSON value for datatype (value: {value}).");
    }

    /// <summary>
    /// Returns the constant's own value, not the JSON number, so JSON 1.0 matching a constant int 1
    /// yields int 1. The first matching member in Values order wins.
    /// </summary>
    private static bool TryDeserializeEnumMemberFromNumeric(EnumDataType enumDataType, JsonElement reader, out object? result)
    {
        result = default;

        if (reader.ValueKind != JsonValueKind.Number)
            return false;

        decimal numericValue;
        try
        {
            // GetDecimal throws FormatException for numbers outside decimal range, such as 1e400,
            // and that counts as no match.
            numericValue = reader.GetDecimal();
        }
        catch (FormatException)
        {
            return false;
        }

        foreach (var enumValue in enumDataType.Enum.Values)
        {
            // Members without a constant value, or with a null constant, cannot match a number.
            if (ConstantInputValue.IsConstant(enumValue.Value) is not ConstantInputValue constantInputValue ||
                constantInputValue.Value is null)
                continue;

            try
            {
                if (Convert.ToDecimal(constantInputValue.Value) == numericValue)
                {
                    result = constantInputValue.Value;
                    return true;
                }
            }
            catch (OverflowException)
            {
                // Constants that cannot be represented as decimal simply do not match.
            }
        }

        return false;
    }

    /// <summary>
    /// Scans every enum the manager lists whose BaseDataTypeKey equals the handle's GUID and
    /// returns the first constant match. When two such enums both match, the manager's enumeration
    /// order decides.
    /// </summary>
    private static bool TryDeserializeEnumMemberFromNumericPrimitiveBacking(IDataTypeManager manager, DataTypeHandle primitiveHandle, JsonElement reader, out object? result)
    {
        result = default;

        if (reader.ValueKind != JsonValueKind.Number)
            return false;

        foreach (var descriptor in manager.GetDataTypes(DataTypeClasses.Enum, DataTypeModifierFilter.Single))
        {
            if (descriptor.Type is not EnumDataType enumDataType)
                continue;
            if (enumDataType.BaseDataTypeKey is not { } baseKey || baseKey != primitiveHandle.Guid)
                continue;

            if (TryDeserializeEnumMemberFromNumeric(enumDataType, reader, out result))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Works in two stages. If the type is an enum and the string parses as a GUID, the member with
    /// that GUID decides; otherwise the caller's callback is asked. Null, empty or whitespace
    /// strings fail at once.
    /// </summary>
    private static bool TryDeserializeEnumMemberConstant(IDataTypeManager? manager, DataTypeHandle dataType, string? stringValue, Func<string, object?>? enumMemberGuidFallback, out object? result)
    {
        result = default;

        if (manager is null || string.IsNullOrWhiteSpace(stringValue))
            return false;

        if (manager.GetDataType(dataType.Guid) is EnumDataType enumDataType &&
            Guid.TryParse(stringValue!, out var memberGuid))
        {
            foreach (var enumValue in enumDataType.Enum.Values)
            {
                if (enumValue.Guid != memberGuid)
                    continue;

                // A matching member settles the result. A constant returns its value, which may
                // itself be null while still reporting success; a non-constant member returns
                // false without consulting the callback.
                if (ConstantInputValue.IsConstant(enumValue.Value) is ConstantInputValue constantInputValue)
                {
                    result = constantInputValue.Value;
                    return true;
                }

                return false;
            }
        }

        // Reached when the type is not an enum, the string is not a GUID, or no member has that
        // GUID. A null answer from the callback counts as failure.
        if (enumMemberGuidFallback is not null)
        {
            var value = enumMemberGuidFallback(stringValue!);
            if (value is not null)
            {
                result = value;
                return true;
            }
        }

        return false;
    }
}
