using System;
using System.Linq;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects;

/// <summary>
/// Central rules deciding which fields and entities take part in auditing.
/// </summary>
public static class AuditEligibility
{
    /// <summary>
    /// Fields whose Name contains any of these substrings (case-insensitive) are excluded from audit
    /// even when <c>Audit=true</c> is set on the spec. Reasoning: capturing them in an audit-table
    /// blob would defeat the point of having keys / hashes / credentials in the database at all.
    /// </summary>
    public static readonly string[] SecretFieldSubstringBlocklist =
    {
        "Password", "PasswordHash", "Secret", "Token", "AccessToken", "RefreshToken",
        "ApiKey", "ConnectionString", "PrivateKey", "Credential", "UserSecret"
    };

    /// <summary>True if the supplied field name matches any sensitive substring entry.</summary>
    public static bool IsSecretFieldByName(string fieldName)
    {
        // Substring match means names like "TokenCount" or "SecretaryName" are excluded too;
        // "Password" already covers "PasswordHash".
        var name = fieldName;
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        foreach (var needle in SecretFieldSubstringBlocklist)
        {
            if (name.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True for binary / file data types that are not auditable. Audit builders skip these
    /// regardless of the <c>Audit</c> flag.
    /// </summary>
    public static bool IsBinaryOrFileType(Guid dataTypeKey)
    {
        return dataTypeKey == DataTypeGuids.FileLink
            || dataTypeKey == DataTypeGuids.FileData
            || dataTypeKey == DataTypeGuids.ByteArray;
    }

    /// <summary>
    /// True if the supplied field may be serialised in audit blobs: it is not a secret-by-name
    /// and not a binary type recognised by <see cref="IsBinaryOrFileType"/>.
    /// </summary>
    public static bool IsEligible(IPlainDataObjectProperty field)
    {
        // A null field is treated as ineligible rather than raising an error.
        if (field == null)
        {
            return false;
        }

        if (IsSecretFieldByName(field.Name))
        {
            return false;
        }

        if (IsBinaryOrFileType(field.DataTypeKey))
        {
            return false;
        }

        return true;
    }

    /// <summary>True when the entity has at least one eligible audit field OR audits children.</summary>
    public static bool HasAudit(this IDataObject entity)
    {
        // Any configured audit children make the entity audited even with no eligible plain fields
        // of its own.
        if (entity == null)
        {
            return false;
        }
        var children = entity.AuditChildren;
        if (children != null && children.Count > 0)
        {
            return true;
        }
        // A field needs both its Audit flag and eligibility; a flagged secret or binary field
        // alone does not enable auditing.
        return entity.GetPlainProperties().Any(p => p.Audit && IsEligible(p));
    }
}
