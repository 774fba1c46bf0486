/*
 * Turns a CLR type plus schema options into an OpenAPI schema in two steps: Create normalises the
 * type into an immutable descriptor, and ToSchema renders it. Create peels off Nullable<T> and
 * arrays by recursion, recording them as the nullable flag and the stored collection element type.
 * It then matches what remains against enums and a fixed list of primitives, each with its OpenAPI
 * type, format and value range. ToSchema emits either a scalar schema or an array schema whose
 * items come from a new descriptor for the element type. ToOpenApiSchema chains both steps for
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Common;
using Microsoft.OpenApi.Models;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal sealed class OpenApiClrSchemaDescriptor
{
    private readonly string _type;
    private readonly string _title;
    private readonly string _description;
    private readonly string? _format;
    private readonly bool _nullable;
    /// <summary>
    /// Holds the element type, not the array type; a non-null value is what makes ToSchema emit an
    /// array.
    /// </summary>
    private readonly Type? _collectionType;
    private readonly bool? _uniqueItems;
    private readonly decimal? _minimum;
    private readonly decimal? _maximum;
    /// <summary>
    /// In ToSchema this replaces the lower bound with zero, but only where a minimum is stored.
    /// </summary>
    private readonly bool _nonNegative;
    private readonly string? _pattern;
    private readonly bool _readOnly;
    private readonly bool _writeOnly;
    /// <summary>
    /// Serves both as the enum member list and, for non-nullable schemas, as the source of the
    /// default value.
    /// </summary>
    private readonly IEnumerable<string>? _values;

    public OpenApiClrSchemaDescriptor
        (string type,
         string? title,
         string? description,
         string? format,
         bool nullable,
         Type? collectionType,
         bool? uniqueItems,
         decimal? minimum,
         decimal? maximum,
         bool nonNegative,
         string? pattern,
         bool readOnly,
         bool writeOnly,
         IEnumerable<string>? values)
    {
        _type = type;
        _title = title;
        _description = description;
        _format = format;
        _nullable = nullable;
        _collectionType = collectionType;
        _uniqueItems = uniqueItems;
        _minimum = minimum;
        _maximum = maximum;
        _nonNegative = nonNegative;
        _pattern = pattern;
        _readOnly = readOnly;
        _writeOnly = writeOnly;
        _values = values;
    }

    public static OpenApiClrSchemaDescriptor
        Create(Type type,
               string? title, string? description,
               string? format,
               bool nullable,
               bool collection,
               bool? uniqueItems,
               bool nonNegative,
               string? pattern,
               bool readOnly,
               bool writeOnly,
               IEnumerable<string>? values)
    {
        // Bounds are held as constants of each source type and widen implicitly to decimal when
        // passed to the constructor.
        const byte byteMaximum = byte.MaxValue;
        const short int16Minimum = short.MinValue;
        const short int16Maximum = short.MaxValue;
        const int int32Minimum = int.MinValue;
        const int int32Maximum = int.MaxValue;
        const long int64Minimum = long.MinValue;
        const long int64Maximum = long.MaxValue;
        const sbyte sByteMinimum = sbyte.MinValue;
        const sbyte sByteMaximum = sbyte.MaxValue;
        const ushort uInt16Maximum = ushort.MaxValue;
        const uint uInt32Maximum = uint.MaxValue;
        const ulong uInt64Maximum = ulong.MaxValue;

        if (type == null) throw new ArgumentNullException(nameof(type));
        // Nullable<T> is unwrapped first, so int? continues as int with nullable set. Reference
        // types such as string get null here and fall through.
        var nullableType = Nullable.GetUnderlyingType(type);
        if (nullableType != null) return Create(nullableType, title, description, format, true, collection, uniqueItems, nonNegative, pattern, readOnly, writeOnly, values);
        // Arrays recurse on the element type with collection set. Example: int?[] has no Nullable
        // underlying type, so this branch continues with int? and collection true. The next call
        // unwraps that to int with nullable true. The int branch then stores typeof(int) as the
        // collection type, with the Int32 format and bounds from int.MinValue to int.MaxValue.
        if (type.IsArray) return Create(type.GetElementType()!, title, description, format, nullable, true, uniqueItems, nonNegative, pattern, readOnly, writeOnly, values);
        if (type.IsEnum)
        {
            // Values given by the caller take precedence; otherwise the enum's member names are
            // used. The enum is described as a string with no format or range.
            if (values == null) values = Enum.GetNames(type);
            return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, null, nullable,
                                                  collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly,
                                                  writeOnly, values);
        }

        // Each branch below fixes the OpenAPI type, format and range for one CLR type. Only the
        // string branch uses the caller's format; every other branch drops that argument.
        if (type == typeof(bool)) return new OpenApiClrSchemaDescriptor(OpenApiType.Boolean.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        // Unsigned types get a minimum of 0 whether or not nonNegative is set.
        if (type == typeof(byte)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, 0, byteMaximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(char)) return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(DateTime)) return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, OpenApiTypeFormat.DateTime.Value<string>(), nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(DateTimeOffset)) return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, OpenApiTypeFormat.DateTime.Value<string>(), nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        // decimal carries the full decimal range, while double and float below carry only a format
        // and no bounds.
        if (type == typeof(decimal)) return new OpenApiClrSchemaDescriptor(OpenApiType.Number.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, decimal.MinValue, decimal.MaxValue, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(double)) return new OpenApiClrSchemaDescriptor(OpenApiType.Number.Value<string>(), title, description, OpenApiTypeFormat.Double.Value<string>(), nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(Guid)) return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, OpenApiTypeFormat.Uuid.Value<string>(), nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        // TimeSpan uses the literal format "time" instead of an OpenApiTypeFormat value.
        if (type == typeof(TimeSpan)) return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, "time", nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(short)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, int16Minimum, int16Maximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(int)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, OpenApiTypeFormat.Int32.Value<string>(), nullable, collection ? type : null, uniqueItems, int32Minimum, int32Maximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(long)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, OpenApiTypeFormat.Int64.Value<string>(), nullable, collection ? type : null, uniqueItems, int64Minimum, int64Maximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(sbyte)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, sByteMinimum, sByteMaximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(float)) return new OpenApiClrSchemaDescriptor(OpenApiType.Number.Value<string>(), title, description, OpenApiTypeFormat.Float.Value<string>(), nullable, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        // string ignores the nullable argument and always passes false.
        if (type == typeof(string)) return new OpenApiClrSchemaDescriptor(OpenApiType.String.Value<string>(), title, description, format, false, collection ? type : null, uniqueItems, null, null, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(ushort)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, 0, uInt16Maximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(uint)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, 0, uInt32Maximum, nonNegative, pattern, readOnly, writeOnly, values);
        if (type == typeof(ulong)) return new OpenApiClrSchemaDescriptor(OpenApiType.Integer.Value<string>(), title, description, null, nullable, collection ? type : null, uniqueItems, 0, uInt64Maximum, nonNegative, pattern, readOnly, writeOnly, values);

        // Any other type stops the mapping with NotSupportedException, including classes, unlisted
        // structs and non-array collections such as List<T>.
        throw new NotSupportedException($"OpenAPI schema for CLR type '{type.FullName}' is not supported.");
    }

    /// <summary>
    /// Scalar form: Minimum is null when no minimum is stored, otherwise 0 if nonNegative, else the
    /// stored value. For example, short with nonNegative gives Minimum 0 and Maximum 32767, while
    /// double with nonNegative keeps Minimum null. An empty values sequence counts as none, so
    /// neither Enum nor Default is set. The first value becomes Default only for non-nullable
    /// schemas; for an enum whose names come back as Red, Green, that default is Red.
    /// </summary>
    public OpenApiSchema ToSchema()
    {
        // Array form: the nullable flag, format and values move to the items schema, and the array
        // schema itself stays non-nullable. Title and description stay on the array. Pattern,
        // nonNegative, readOnly and writeOnly are not passed to the items.
        return (_collectionType == null)
                   ? new OpenApiSchema
                     {
                         Title = _title,
                         Type = _type,
                         Format = _format,
                         Minimum = _minimum == null
                                       ? null
                                       : _nonNegative
                                           ? 0
                                           : _minimum,
                         Maximum = _maximum,
                         Pattern = _pattern,
                         Enum = _values != null && _values.Any()
                                    ? new List<Microsoft.OpenApi.Any.IOpenApiAny>(_values.Select(value => new Microsoft.OpenApi.Any.OpenApiString(value)))
                                    : null,
                         Description = _description.ToNull(),
                         Default = _values != null && _values.Any() && !_nullable
                                       ? _values.Select(value => new Microsoft.OpenApi.Any.OpenApiString(value)).First()
                                       : null,
                         Nullable = _nullable,
                         ReadOnly = _readOnly,
                         WriteOnly = _writeOnly
                     }
                   : new OpenApiSchema
                     {
                         Title = _title,
                         Description = _description.ToNull(),
                         Type = OpenApiType.Array.Value<string>(),
                         Items = Create(_collectionType, null, null, _format, _nullable, false, null, false, null, false, false, _values).ToSchema(),
                         UniqueItems = _uniqueItems
                     };
    }
}

internal static class OpenApiExtensions
{
    /// <summary>
    /// A null type returns null instead of reaching the ArgumentNullException in Create. Every
    /// option defaults to off or absent.
    /// </summary>
    public static OpenApiSchema? ToOpenApiSchema
        (this Type value,
         string? title,
         string? description = null,
         string? format = null,
         bool isNullable = false,
         bool collection = false,
         bool? uniqueItems = null,
         bool nonNegative = false,
         string? pattern = null,
         bool isReadOnly = false,
         bool writeOnly = false,
         IEnumerable<string>? values = null)
    {
        if (value == null) return null;
        var mapper = OpenApiClrSchemaDescriptor.Create(value, title, description, format, isNullable, collection, uniqueItems, nonNegative, pattern, isReadOnly, writeOnly, values);
        return mapper.ToSchema();
    }
}
