/*
 * Extension that returns a module's AdminPassword as the bytes produced by PasswordDigest.Hash.
 */
using BusinessFramework.Contracts.Security.Hash;
using SolveLix.CodeCruiser.Data;

namespace SolveLix.CodeCruiser.Export.Services;

public static class UtilsExtensions
{
    public static byte[] GetAdminPasswordHash(this Module module)
    {
        return PasswordDigest.Hash(module.AdminPassword);
    }
}
