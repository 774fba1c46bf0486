namespace BusinessFramework.Client.Contracts.Services.Security;

/// <summary>
/// Ids of the permissions the framework itself checks (the PredefinedId of the designer's system
/// permissions).
/// </summary>
public static class SystemPermissions
{
    public const int UpdateReports = 2;
}
