/*
 * Creates the view model for a client global context tree node, pairing the cast model with an
 * area view model factory taken from the service provider at the moment of creation.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ClientGlobalContextViewModelFactory : ITreeViewModelFactory<ClientGlobalContextViewModel>
{
    private readonly IServiceProvider _provider;

    public ClientGlobalContextViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, because a node of this kind cannot be built without an
    /// existing model.
    /// </summary>
    ClientGlobalContextViewModel ITreeViewModelFactory<ClientGlobalContextViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// GetRequiredService throws InvalidOperationException if no area factory is registered; it
    /// runs on every call, so whether instances share one factory depends on its registered
    /// lifetime.
    /// </summary>
    ClientGlobalContextViewModel ITreeViewModelFactory<ClientGlobalContextViewModel>.Create(ITreeItemModel model)
    {
        return new ClientGlobalContextViewModel((ClientGlobalContext)model, _provider.GetRequiredService<IGlobalContextAreaViewModelFactory>());
    }
}
