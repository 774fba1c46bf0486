/*
 * Builds the tree view model for a user's global permission by wrapping its model. Only the
 * overload that takes a model is supported; the parameterless Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class UserGlobalPermissionViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<UserGlobalPermissionViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        UserGlobalPermissionViewModel ITreeViewModelFactory<UserGlobalPermissionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        UserGlobalPermissionViewModel ITreeViewModelFactory<UserGlobalPermissionViewModel>.Create(ITreeItemModel model)
        {
            // The model must be a UserGlobalPermission. Any other type, such as a
            // SystemGlobalPermission, fails the cast with InvalidCastException.
            return new UserGlobalPermissionViewModel((UserGlobalPermission)model);
        }
    }
}
