/*
 * Name-based and type-based rules that decide which entities, queries and fields MCP export leaves
 * out. Most checks are case-insensitive substring matches against fixed token lists, so a token
 * anywhere in a name triggers them. ShouldExcludeFromMutationProjection combines the field checks
 * with the field's kind and resolved data type.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Mcp;

/// <summary>
/// MCP export safety rules (secret naming, system entities,
/// DataType.FileLink / file-backed properties).
/// </summary>
public static class McpSafetyRules
{
    public static readonly string[] SecretFieldSubstringBlocklist =
    {
        "Password", "PasswordHash", "Secret", "Token", "AccessToken", "RefreshToken",
        "ApiKey", "ConnectionString", "PrivateKey", "Credential", "UserSecret"
    };

    /// <summary>
    /// Iterated for substring matches in IsEntityNameGloballyExcluded; the case-insensitive
    /// comparer only affects lookups on the set itself.
    /// </summary>
    private static readonly HashSet<string> SensitiveObjectTokens = new(StringComparer.OrdinalIgnoreCase)
    {
        "DbMapping", "DatabaseMapping", "SysUser", "SysRole", "SysPermission", "SysUserRole",
        "SysRefreshToken", "SysResetPasswordToken", "Connection", "AuditLog"
    };

    /// <summary>
    /// Matched as whole names, case-insensitively: entity is excluded, but this set does not
    /// exclude CustomerEntity.
    /// </summary>
    private static readonly HashSet<string> ReservedEntityNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "Entity"
    };

    public static bool IsSecretFieldByName(string fieldName)
    {
        if (string.IsNullOrEmpty(fieldName))
            return false;

        foreach (var b in SecretFieldSubstringBlocklist)
        {
            // Example: UserPasswordHint contains Password, so it counts as a secret.
            if (fieldName.AsSpan().Contains(b.AsSpan(), StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Heuristic: create/update output setters must not write timestamp-shaped members.
    /// </summary>
    public static bool IsSystemTimestampHeuristic(string fieldName)
    {
        if (string.IsNullOrEmpty(fieldName))
            return false;

        // A name matches when it contains any token, case-insensitively; for example, ModifiedAt
        // matches through Modified.
        var timestampTokens =
            new[] { "Created", "Modified", "Updated", "Timestamp", "Utc", "CreatedOn", "ModifiedOn", "LastModified" };
        foreach (var t in timestampTokens)
        {
            if (fieldName.AsSpan().Contains(t.AsSpan(), StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }

    public static bool IsEntityNameGloballyExcluded(string name)
    {
        // Null or empty names count as excluded, unlike the other name checks here, which return
        // false for them.
        if (string.IsNullOrEmpty(name))
            return true;

        // The Sys prefix test is ordinal and case-sensitive, so SysLog is excluded here but sysLog
        // is not.
        if (name.StartsWith("Sys", StringComparison.Ordinal))
            return true;

        if (ReservedEntityNames.Contains(name))
            return true;

        // Example: CustomerConnection contains Connection and is excluded.
        foreach (var token in SensitiveObjectTokens)
        {
            if (name.AsSpan().Contains(token.AsSpan(), StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reserved technical entity names that are never exposed.
    /// </summary>
    public static bool IsReservedTechnicalEntityName(string name)
    {
        return !string.IsNullOrEmpty(name) && ReservedEntityNames.Contains(name);
    }

    /// <summary>
    /// Queries whose name contains "AuditLog" are excluded.
    /// </summary>
    public static bool ExcludeDataQueryByConvention(string queryName)
    {
        return !string.IsNullOrEmpty(queryName) && queryName.AsSpan().Contains("AuditLog".AsSpan(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Properties backed by a file storage are excluded.
    /// </summary>
    public static bool ExcludeFileBackedProperty(PlainDataObjectProperty? plain)
    {
        return plain?.FileStorage != null;
    }

    /// <summary>Mutation projection: skip non-plain, file-backed, file-link, secret-shaped and timestamp-shaped members.</summary>
    public static bool ShouldExcludeFromMutationProjection(
        IEntityField field,
        PlainDataObjectProperty? plainProperty,
        Guid resolvedDataTypeKey)
    {
        // Checks run in order and the first match excludes. The field must not be null, because
        // its FieldType is read first.
        if (field.FieldType != EntityFieldType.Plain)
            return true;

        if (ExcludeFileBackedProperty(plainProperty))
            return true;

        // Compared against the already resolved key, so callers must resolve the field's data type
        // before calling.
        if (resolvedDataTypeKey == DataTypeGuids.FileLink)
            return true;

        if (IsSecretFieldByName(field.Name))
            return true;

        return IsSystemTimestampHeuristic(field.Name);
    }
}
