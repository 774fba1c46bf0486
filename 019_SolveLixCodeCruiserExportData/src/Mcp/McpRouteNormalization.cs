using System;

namespace SolveLix.CodeCruiser.Export.Data.Mcp;

/// <summary>
/// Converts OpenAPI-style paths (<c>/path</c>) into relative executable API paths.
/// The returned path is relative to the runtime base URL, such as <c>api/Z001Api</c>.
/// </summary>
public static class McpRouteNormalization
{
    /// <summary>
    /// Prefix of every path returned by this class.
    /// </summary>
    public const string RuntimeApiPrefix = "api";

    /// <summary>
    /// Converts OpenAPI-style route paths to relative runtime paths.
    /// <para><c>/</c> → <c>api/</c></para>
    /// <para><c>/Z001Api</c> → <c>api/Z001Api</c></para>
    /// </summary>
    public static string OpenApiPathToRuntimeRelative(string openApiPath)
    {
        // Null becomes empty, and surrounding whitespace is dropped before the checks, so "
        // /Z001Api " yields "api/Z001Api".
        var p = (openApiPath ?? string.Empty).Trim();

        // Empty input returns "api" with no slash, while "/" returns "api/": the two differ by a
        // trailing slash.
        if (p.Length == 0)
            return RuntimeApiPrefix;

        // Only one leading slash is removed; "//x" becomes "api//x".
        if (p.StartsWith("/", StringComparison.Ordinal))
            p = p.Length > 1 ? p.Substring(1) : string.Empty;

        // OpenAPI paths are relative to the API root. Nested paths
        // such as "BackOffice/SysAttachmentApi" are appended whole.
        return RuntimeApiPrefix + "/" + p;
    }

    /// <summary>
    /// Converts an OData entity or query name into a relative runtime path (<c>api/odata/...</c>).
    /// </summary>
    public static string ODataListRuntimeRelative(string entityOrQueryName)
    {
        // The name is appended as given, with no trimming or null handling; null yields
        // "api/odata/".
        return RuntimeApiPrefix + "/odata/" + entityOrQueryName;
    }

    /// <summary>
    /// Builds the relative runtime path of a CRUD API GET by key,
    /// such as "api/Z001Api/{key}".
    /// </summary>
    public static string CrudApiGetByKeyRuntimeRelative(string objectNameStem, string keyToken)
    {
        // The stem gets the fixed "Api" suffix, so stem "Z001" and key "{key}" give
        // "api/Z001Api/{key}".
        return RuntimeApiPrefix + "/" + objectNameStem + "Api/" + keyToken;
    }
}
