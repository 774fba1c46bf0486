/*
 * Security permission kinds, implicitly numbered from 0 for None to 11 for PrivateToggle in
 * declared order.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    public enum SecurityPermission
    {
        None = 0,

        Create,

        Read,

        Update,

        Delete,

        Execute,
        List,
        Options,
        FullAccess,
        NoAccess,
        Access,
        PrivateToggle
    }
}
