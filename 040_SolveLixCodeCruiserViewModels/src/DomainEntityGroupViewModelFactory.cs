/*
 * Maps a domain entity group tree model to its view model with a cast and a constructor call.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DomainEntityGroupViewModelFactory : ITreeViewModelFactory<DomainEntityGroupViewModel>
{
    private readonly IServiceProvider _provider;

    public DomainEntityGroupViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Always throws NotSupportedException, because a group view model needs an existing model.
    /// </summary>
    DomainEntityGroupViewModel ITreeViewModelFactory<DomainEntityGroupViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Usable only through the factory interface; a model that is not a DomainEntityGroup makes the
    /// cast throw InvalidCastException.
    /// </summary>
    DomainEntityGroupViewModel ITreeViewModelFactory<DomainEntityGroupViewModel>.Create(ITreeItemModel model)
    {
        return new DomainEntityGroupViewModel((DomainEntityGroup)model);
    }
}
