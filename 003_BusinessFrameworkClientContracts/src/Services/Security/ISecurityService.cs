/*
 * Exposes the user's display name, e-mail and description, checks passwords, and authorizes system
 * permissions by integer id; UserId is marked obsolete.
 */
using System;
namespace BusinessFramework.Client.Contracts.Services.Security;

public interface ISecurityService
{
    [Obsolete]
    int UserId { get; }

    string UserDisplayName { get; }

    string UserEMail { get; }

    string UserDescription { get; }

    bool IsValidPassword(string password, out string validationError);

    bool AuthorizeSystemPermission(int permissionId);
}
