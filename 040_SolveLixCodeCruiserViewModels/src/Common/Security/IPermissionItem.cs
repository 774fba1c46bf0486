/*
 * Wraps a Permission model with a display name and an icon name.
 */
using SolveLix.CodeCruiser.Data.Contracts.Security;

namespace SolveLix.CodeCruiser.ViewModels.Common.Security
{
    public interface IPermissionItem
    {
        string IconName { get; }
        Permission Model { get; }
        string Name { get; }
    }
}
