/*
 * Turns a generic tree item model that is a client action implementation into its view model by
 * casting the model and calling the view model constructor.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ClientActionImplementationViewModelFactory : ITreeViewModelFactory<ClientActionImplementationViewModel>
{
    private readonly IServiceProvider _provider;

    public ClientActionImplementationViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Only the model overload is usable; asking for an item without a model always throws
    /// NotSupportedException.
    /// </summary>
    ClientActionImplementationViewModel ITreeViewModelFactory<ClientActionImplementationViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Being an explicit interface implementation, this is reachable only through the factory
    /// interface; a model of any other type makes the cast throw InvalidCastException.
    /// </summary>
    ClientActionImplementationViewModel ITreeViewModelFactory<ClientActionImplementationViewModel>.Create(ITreeItemModel model)
    {
        return new ClientActionImplementationViewModel((ClientActionImplementation)model);
    }
}
