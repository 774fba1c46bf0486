/*
 * Carries the inputs for a named SQL text transform called UpdateAdminCredentials: an admin login,
 * a password string, its hash bytes and database connection settings, all fixed at construction.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Export.Data.Sql;

[SqlScriptExportImportFormat]
public sealed class UpdateAdminCredentialsScriptExport : SqlNamedTextTransformExportData
{
    public UpdateAdminCredentialsScriptExport(
        string adminLogin,
        string adminPassword,
        byte[] adminPasswordHash,
        IDatabaseConnectionSettings databaseConnectionSettings)
        : base("UpdateAdminCredentials")
    {
        AdminLogin = adminLogin;
        AdminPassword = adminPassword;
        // The hash array is stored by reference, so later changes to the caller's array show
        // through the property.
        AdminPasswordHash = adminPasswordHash;
        DatabaseConnectionSettings = databaseConnectionSettings;
    }

    public string AdminLogin { get; }
    public string AdminPassword { get; }
    public byte[] AdminPasswordHash { get; }
    public IDatabaseConnectionSettings DatabaseConnectionSettings { get; }
}
