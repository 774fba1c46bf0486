/*
 * Wraps a GlobalPermissions tree model in its view model and gives it the area factory. That area
 * factory casts its parent to this view model type, so the two factories work as a pair.
 */
using System;
using SolveLix.CodeCruiser.Data.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GlobalPermissionsViewModelFactory : ITreeViewModelFactory<GlobalPermissionsViewModel>
    {
        private readonly IServiceProvider _provider;

        public GlobalPermissionsViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Actions

        GlobalPermissionsViewModel ITreeViewModelFactory<GlobalPermissionsViewModel>.Create()
        {
            // This overload always throws NotSupportedException; permissions view models are
            // created only from a model.
            throw new NotSupportedException();
        }
        
        GlobalPermissionsViewModel ITreeViewModelFactory<GlobalPermissionsViewModel>.Create(ITreeItemModel model)
        {
            // The model cast runs before the area factory is resolved. A wrong type throws
            // InvalidCastException, and a missing registration throws InvalidOperationException.
            return new GlobalPermissionsViewModel((GlobalPermissions)model,
                _provider.GetRequiredService<IGlobalPermissionsAreaViewModelFactory>());
        }
#endregion
    }
