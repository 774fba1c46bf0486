/*
 * Wraps an ExternalSourceDataObject tree model in its view model, together with the data-object
 * tab factory from the provider. Only the model overload builds anything, and it is reachable only
 * through the generic tree factory interface.
 */
using System;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ExternalSourceDataObjectViewModelFactory : ITreeViewModelFactory<ExternalSourceDataObjectViewModel>
    {
        private readonly IServiceProvider _provider;

        public ExternalSourceDataObjectViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        ExternalSourceDataObjectViewModel ITreeViewModelFactory<ExternalSourceDataObjectViewModel>.Create()
        {
            // Without a model there is nothing to wrap, so this overload always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
        
        ExternalSourceDataObjectViewModel ITreeViewModelFactory<ExternalSourceDataObjectViewModel>.Create(ITreeItemModel model)
        {
            // The cast runs before the tab factory is resolved. A model of another type throws
            // InvalidCastException, and an unregistered tab factory throws
            // InvalidOperationException.
            return new ExternalSourceDataObjectViewModel((ExternalSourceDataObject)model,
                _provider.GetRequiredService<IDataObjectTabViewModelFactory>());
        }
#endregion
    }
