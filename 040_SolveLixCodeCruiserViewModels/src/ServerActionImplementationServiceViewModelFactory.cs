/*
 * Builds the view model for a server action implementation service tree item. Each one is given
 * the action-implementation area factory from the container so it can create its area view models.
 * The parameterless overload is not supported.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ServerActionImplementationServiceViewModelFactory : ITreeViewModelFactory<Data.ViewModels.ActionImplementations.ServerActionImplementationServiceViewModel>
    {
        private readonly IServiceProvider _provider;

        public ServerActionImplementationServiceViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.ActionImplementations.ServerActionImplementationServiceViewModel ITreeViewModelFactory<Data.ViewModels.ActionImplementations.ServerActionImplementationServiceViewModel>.Create()
        {
            // Always throws NotSupportedException, because this view model requires a model.
            throw new NotSupportedException();
        }

        Data.ViewModels.ActionImplementations.ServerActionImplementationServiceViewModel ITreeViewModelFactory<Data.ViewModels.ActionImplementations.ServerActionImplementationServiceViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Throws InvalidCastException if the model is not a ServerActionImplementationService.
            // The area factory is resolved on every call, after the cast, so a bad model throws
            // before any service lookup.
            return new Data.ViewModels.ActionImplementations.ServerActionImplementationServiceViewModel((SolveLix.CodeCruiser.Data.Actions.Implementations.ServerActionImplementationService)model, _provider.GetRequiredService<IActionImplementationServiceAreaViewModelFactory>());
        }
    }
}
