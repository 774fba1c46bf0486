/*
 * Builds the tree view model for a client action implementation service. It wraps the model and
 * supplies the service area view model factory.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ClientActionImplementationServiceViewModelFactory : ITreeViewModelFactory<ClientActionImplementationServiceViewModel>
    {
        private readonly IServiceProvider			_provider;



		public ClientActionImplementationServiceViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        ClientActionImplementationServiceViewModel ITreeViewModelFactory<ClientActionImplementationServiceViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        ClientActionImplementationServiceViewModel ITreeViewModelFactory<ClientActionImplementationServiceViewModel>.Create(ITreeItemModel model)
        {
            // The model is cast before the factory is resolved. The resolved
            // IActionImplementationServiceAreaViewModelFactory exposes Create with an
            // IActionImplementationServiceViewModel parent, which builds an
            // ActionImplementationServiceAreaViewModel for a given service view model.
            return new ClientActionImplementationServiceViewModel((ClientActionImplementationService)model, _provider.GetRequiredService<IActionImplementationServiceAreaViewModelFactory>());
        }
    }
}
