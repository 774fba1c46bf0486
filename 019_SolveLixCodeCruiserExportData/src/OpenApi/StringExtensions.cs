/*
 * String helpers for schema export: ToReferenceId builds component keys from a title plus the
 * handle's flags, and ToNull turns blank text into null.
 */
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi;

internal static class StringExtensions
{
    /// <summary>
    /// Example: "Order" with a nullable collection handle becomes "Order.Nullable.Array", and a
    /// null title stays null.
    /// </summary>
    public static string? ToReferenceId(this string? value, DataTypeHandle dataTypeHandle)
    {
        if (value == null) return null;
        var references = (dataTypeHandle.IsNullable ? ".Nullable" : string.Empty) +
                         (dataTypeHandle.IsCollection ? ".Array" : string.Empty);
        return $"{value}{references}";
    }

    public static string? ToNull(this string? value)
    {
        return string.IsNullOrWhiteSpace(value)
                   ? null
                   : value;
    }
}
