/*
 * Builds the view model for the server global context tree item. Each instance receives the
 * global-context area factory, resolved from the container when Create runs.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ServerGlobalContextViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Contexts.ServerGlobalContextViewModel>
    {
        private readonly IServiceProvider _provider;

        public ServerGlobalContextViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Contexts.ServerGlobalContextViewModel ITreeViewModelFactory<Data.ViewModels.Contexts.ServerGlobalContextViewModel>.Create()
        {
            // Always throws NotSupportedException, because the view model is built only around a
            // model.
            throw new NotSupportedException();
        }

        Data.ViewModels.Contexts.ServerGlobalContextViewModel ITreeViewModelFactory<Data.ViewModels.Contexts.ServerGlobalContextViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Throws InvalidCastException unless the model is a ServerGlobalContext. If the area
            // factory is not registered, GetRequiredService throws InvalidOperationException after
            // the cast has succeeded.
            return new Data.ViewModels.Contexts.ServerGlobalContextViewModel((SolveLix.CodeCruiser.Data.Contexts.ServerGlobalContext)model, _provider.GetRequiredService<IGlobalContextAreaViewModelFactory>());
        }
    }
}
