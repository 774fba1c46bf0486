/*
 * Shrinks a tool result before the model sees it. The result is serialized to JSON and its
 * top-level object is rebuilt, with special handling for the validation, payload, changedFiles and
 * changedObjects keys. Everything else passes through CompactValue, which recurses through
 * CompactArray and CompactObject. Object arrays longer than 25 become a count plus names, file
 * lists are cut to 25, validation keeps at most five errors and five warnings, and a review
 * snapshot becomes counts. Key matching ignores case, and the rebuilt dictionaries are
 * case-insensitive, so two properties that differ only in case collapse into one, and the later
 * one wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Reduces model-facing tool JSON that can re-expand into hundreds of thousands of tokens.
/// </summary>
internal static class AiChatToolResponseCompactor
{
    /// <summary>
    /// Arrays longer than this are summarized; arrays of this length or shorter are kept item by
    /// item.
    /// </summary>
    private const int MaxArrayNames = 25;
    private const int MaxValidationIssues = 5;

    public static JsonElement Compact(object structured)
    {
        // A non-object result, such as an array or a string, is returned without any compaction.
        var element = JsonSerializer.SerializeToElement(structured);
        if (element.ValueKind != JsonValueKind.Object)
        {
            return element;
        }

        var compacted = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        foreach (var property in element.EnumerateObject())
        {
            compacted[property.Name] = property.Name.ToLowerInvariant() switch
            {
                "validation" => CompactValidation(property.Value),
                "payload" => CompactPayload(property.Value),
                "changedfiles" => CompactStringArray(property.Value),
                "changedobjects" => CompactArray(property.Value),
                _ => CompactValue(property.Value),
            };
        }

        return JsonSerializer.SerializeToElement(compacted);
    }

    private static object? CompactPayload(JsonElement payload)
    {
        if (payload.ValueKind != JsonValueKind.Object)
        {
            return CompactValue(payload);
        }

        var result = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        foreach (var property in payload.EnumerateObject())
        {
            result[property.Name] = property.Name.ToLowerInvariant() switch
            {
                "reviewsnapshot" => CompactReviewSnapshot(property.Value),
                "afterreload" => CompactValidation(property.Value),
                _ when property.Value.ValueKind == JsonValueKind.Array => CompactArray(property.Value),
                _ => CompactValue(property.Value),
            };
        }

        return result;
    }

    private static object? CompactReviewSnapshot(JsonElement snapshot)
    {
        if (snapshot.ValueKind != JsonValueKind.Object)
        {
            return CompactValue(snapshot);
        }

        try
        {
            // Deserialization uses default, case-sensitive options. Any exception, whether from
            // parsing or from reading the collections, gives the same placeholder as a null
            // result. Only the first 12 operations are kept.
            var typed = JsonSerializer.Deserialize<McpMutationReviewSnapshot>(snapshot.GetRawText());
            if (typed is null)
            {
                return new { compacted = true };
            }

            return new
            {
                files = typed.Files.Count,
                entities = typed.Entities.Count,
                queries = typed.Queries.Count,
                wizards = typed.Wizards.Count,
                screens = typed.Screens.Count,
                operations = typed.Operations.Take(12).ToArray(),
            };
        }
        catch
        {
            return new { compacted = true };
        }
    }

    /// <summary>
    /// Keeps pass/fail and full counts but at most 5 errors and 5 warnings. A missing or non-true
    /// "isValid" reads as not passed.
    /// </summary>
    private static object? CompactValidation(JsonElement validation)
    {
        if (validation.ValueKind != JsonValueKind.Object)
        {
            return CompactValue(validation);
        }

        var passed = validation.TryGetProperty("isValid", out var passedElement)
                     && passedElement.ValueKind == JsonValueKind.True;

        // An "errors" value that is missing or not an array counts as zero errors; "warnings" is
        // treated the same way.
        var errors = validation.TryGetProperty("errors", out var errorsElement) && errorsElement.ValueKind == JsonValueKind.Array
            ? errorsElement.EnumerateArray().ToArray()
            : Array.Empty<JsonElement>();

        var warnings = validation.TryGetProperty("warnings", out var warningsElement) && warningsElement.ValueKind == JsonValueKind.Array
            ? warningsElement.EnumerateArray().ToArray()
            : Array.Empty<JsonElement>();

        return new
        {
            passed,
            errorCount = errors.Length,
            warningCount = warnings.Length,
            errors = errors.Take(MaxValidationIssues).Select(CompactIssue).ToArray(),
            warnings = warnings.Take(MaxValidationIssues).Select(CompactIssue).ToArray(),
        };
    }

    /// <summary>
    /// A non-object issue becomes its text. Otherwise the PascalCase "Item" and "Message" are
    /// preferred over the lowercase forms. A missing property leaves an Undefined element, which
    /// fails the string check. When no message is found, the issue's whole JSON text is used, while
    /// a missing item becomes null.
    /// </summary>
    private static object? CompactIssue(JsonElement issue)
    {
        if (issue.ValueKind != JsonValueKind.Object)
        {
            return issue.ToString();
        }

        issue.TryGetProperty("Item", out var item);
        issue.TryGetProperty("item", out var itemLower);
        issue.TryGetProperty("Message", out var message);
        issue.TryGetProperty("message", out var messageLower);

        return new
        {
            item = item.ValueKind == JsonValueKind.String ? item.GetString() : itemLower.ValueKind == JsonValueKind.String ? itemLower.GetString() : null,
            message = message.ValueKind == JsonValueKind.String ? message.GetString() : messageLower.ValueKind == JsonValueKind.String ? messageLower.GetString() : issue.ToString(),
        };
    }

    private static object? CompactArray(JsonElement array)
    {
        if (array.ValueKind != JsonValueKind.Array)
        {
            return CompactValue(array);
        }

        var items = array.EnumerateArray().ToArray();
        if (items.Length == 0)
        {
            return Array.Empty<object?>();
        }

        // The summary applies only when every item is an object. For example, 40 objects of which
        // 30 have a name give count 40 and 30 names; the name list is not capped at 25. If no item
        // has a name, the full array is compacted item by item instead.
        if (items.Length > MaxArrayNames && items.All(item => item.ValueKind == JsonValueKind.Object))
        {
            var names = items
                .Select(GetCompactName)
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToArray();

            if (names.Length > 0)
            {
                return new
                {
                    count = items.Length,
                    names = names!,
                };
            }
        }

        return items.Select(CompactArrayItem).ToArray();
    }

    private static object? CompactStringArray(JsonElement array)
    {
        if (array.ValueKind != JsonValueKind.Array)
        {
            return CompactValue(array);
        }

        // Non-string and blank entries are dropped before counting, so "count" covers only the
        // kept paths. Above 25, the first 25 are returned with that count.
        var values = array.EnumerateArray()
            .Where(item => item.ValueKind == JsonValueKind.String)
            .Select(item => item.GetString())
            .Where(item => !string.IsNullOrWhiteSpace(item))
            .ToArray();

        if (values.Length > MaxArrayNames)
        {
            return new
            {
                count = values.Length,
                files = values.Take(MaxArrayNames).ToArray(),
            };
        }

        return values;
    }

    private static object? CompactArrayItem(JsonElement item)
    {
        if (item.ValueKind != JsonValueKind.Object)
        {
            return CompactValue(item);
        }

        var result = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        // Every nested array goes through CompactArray, so long object lists at any depth are
        // summarized as well.
        foreach (var property in item.EnumerateObject())
        {
            if (property.Value.ValueKind == JsonValueKind.Array
                && string.Equals(property.Name, "fields", StringComparison.OrdinalIgnoreCase))
            {
                result[property.Name] = CompactArray(property.Value);
                continue;
            }

            result[property.Name] = property.Value.ValueKind == JsonValueKind.Array
                ? CompactArray(property.Value)
                : CompactValue(property.Value);
        }

        return result;
    }

    private static string? GetCompactName(JsonElement item)
    {
        // The first string value found in this key order wins, so a name beats a display name and
        // a display name beats a path.
        foreach (var key in new[] { "Name", "name", "DisplayName", "displayName", "Path", "path" })
        {
            if (item.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.String)
            {
                return value.GetString();
            }
        }

        return null;
    }

    private static object? CompactValue(JsonElement value)
    {
        return value.ValueKind switch
        {
            JsonValueKind.String => value.GetString(),
            JsonValueKind.Number => value.TryGetInt64(out var integer) ? integer : value.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Null => null,
            JsonValueKind.Array => CompactArray(value),
            JsonValueKind.Object => CompactObject(value),
            _ => value.ToString(),
        };
    }

    private static Dictionary<string, object?> CompactObject(JsonElement value)
    {
        var result = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        foreach (var property in value.EnumerateObject())
        {
            result[property.Name] = CompactValue(property.Value);
        }

        return result;
    }
}
