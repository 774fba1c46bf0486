/*
 * Builds the tree view model for a global system permission by wrapping its model. Only the
 * overload that takes a model is supported; the parameterless Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SystemPermissionViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<SystemPermissionViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        SystemPermissionViewModel ITreeViewModelFactory<SystemPermissionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        SystemPermissionViewModel ITreeViewModelFactory<SystemPermissionViewModel>.Create(ITreeItemModel model)
        {
            // The model must be a SystemGlobalPermission, although the view model is named
            // SystemPermissionViewModel. Any other type throws InvalidCastException.
            return new SystemPermissionViewModel((SystemGlobalPermission)model);
        }
    }
}
