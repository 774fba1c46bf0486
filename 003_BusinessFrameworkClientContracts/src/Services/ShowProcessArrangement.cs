/*
 * Layout for two shown processes; Vertical is 0 and the default.
 */
namespace BusinessFramework.Client.Contracts.Services;

public enum ShowProcessArrangement
{
    Vertical = 0,

    Horizontal = 1,
}
