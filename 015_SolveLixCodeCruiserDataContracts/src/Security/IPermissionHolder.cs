/*
 * Pairs a SecurityPermission kind with a Permission.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    public interface IPermissionHolder
    {
        SecurityPermission Type { get; }

        Permission Permission { get; }
    }
}
