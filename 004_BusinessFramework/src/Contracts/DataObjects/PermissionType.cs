/*
 * Permission kinds stored in a byte, with None as zero.
 */
namespace BusinessFramework.Contracts.DataObjects;

public enum PermissionType : byte
{
    None = 0,
    System = 1,
    Global = 2,
    Create = 3,
    Read = 4,
    Update = 5,
    Delete = 6,
    Execute = 7
}
