/*
 * Adds typed permission checks for a single permission, any of several, or all of several; it is
 * contravariant in T.
 */
namespace BusinessFramework.Client.Contracts.Services.Security;

public interface ISecurityService<in T> :ISecurityService
{
    bool Authorize(T permission);

    bool AuthorizeAny(params T[] permissions);

    bool AuthorizeAll(params T[] permissions);
}
