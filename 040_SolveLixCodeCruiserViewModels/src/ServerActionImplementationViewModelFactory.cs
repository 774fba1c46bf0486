/*
 * Maps a single server action implementation tree item to its view model. The model is the only
 * dependency, and no service is taken from the stored provider.
 */
using System;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ServerActionImplementationViewModelFactory : ITreeViewModelFactory<Data.ViewModels.ActionImplementations.ServerActionImplementationViewModel>
    {
        private readonly IServiceProvider _provider;

        public ServerActionImplementationViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.ActionImplementations.ServerActionImplementationViewModel ITreeViewModelFactory<Data.ViewModels.ActionImplementations.ServerActionImplementationViewModel>.Create()
        {
            // Always throws NotSupportedException; tree code must supply the model.
            throw new NotSupportedException();
        }

        Data.ViewModels.ActionImplementations.ServerActionImplementationViewModel ITreeViewModelFactory<Data.ViewModels.ActionImplementations.ServerActionImplementationViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // The cast throws InvalidCastException for any model that is not a
            // ServerActionImplementation. A matching model is passed to the view model constructor
            // unchanged.
            return new Data.ViewModels.ActionImplementations.ServerActionImplementationViewModel((SolveLix.CodeCruiser.Data.Actions.Implementations.ServerActionImplementation)model);
        }
    }
}
