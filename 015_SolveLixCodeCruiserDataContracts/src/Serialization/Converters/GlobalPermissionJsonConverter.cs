/*
 * Reads and writes the abstract GlobalPermission as one of its two concrete forms, picked by its
 * IsSystem flag. Read buffers the value as a JsonDocument, checks the flag under the options'
 * naming policy, and then deserializes the raw text again as SystemGlobalPermission or
 * UserGlobalPermission. Write casts by the same flag. The public attribute is what attaches the
 * internal converter to members or types.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

internal sealed class GlobalPermissionJsonConverter :
    JsonConverter<GlobalPermission>
{
    public override GlobalPermission? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var doc = JsonDocument.ParseValue(ref reader);
        var element = doc.RootElement;

        var propertyName = GetTypePropertyName(options);

        var isSystem = false;
        // A missing flag reads as false, so the value becomes a UserGlobalPermission; a
        // non-boolean flag makes GetBoolean throw InvalidOperationException.
        if (element.TryGetProperty(propertyName, out var isSystemElement))
            isSystem = isSystemElement.GetBoolean();

        if (isSystem)
            return JsonSerializer.Deserialize<SystemGlobalPermission>(element.GetRawText(), options);

        return JsonSerializer.Deserialize<UserGlobalPermission>(element.GetRawText(), options);
    }

    private static string GetTypePropertyName(JsonSerializerOptions options)
    {
        var raw = nameof(GlobalPermission.IsSystem);
        // Assumes the options carry a naming policy; under camel case, for example, IsSystem is
        // looked up as isSystem.
        return options.PropertyNamingPolicy!.ConvertName(raw);
    }

    public override void Write(Utf8JsonWriter writer, GlobalPermission value, JsonSerializerOptions options)
    {
        if (value.IsSystem)
            JsonSerializer.Serialize(writer, (SystemGlobalPermission)value, options);
        else
            JsonSerializer.Serialize(writer, (UserGlobalPermission)value, options);
    }
}

public sealed class GlobalPermissionJsonConverterAttribute :
    JsonConverterAttribute
{
    public GlobalPermissionJsonConverterAttribute() :
        base(typeof(GlobalPermissionJsonConverter))
    {
    }
}
