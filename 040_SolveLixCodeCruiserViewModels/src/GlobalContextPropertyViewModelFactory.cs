/*
 * Wraps a GlobalContextProperty tree model in its view model; only the model overload of the
 * generic tree factory builds anything.
 */
using System;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GlobalContextPropertyViewModelFactory : ITreeViewModelFactory<GlobalContextPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public GlobalContextPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods

        GlobalContextPropertyViewModel ITreeViewModelFactory<GlobalContextPropertyViewModel>.Create()
        {
            // This overload always throws NotSupportedException, since a property view model needs
            // an existing model.
            throw new NotSupportedException();
        }

        GlobalContextPropertyViewModel ITreeViewModelFactory<GlobalContextPropertyViewModel>.Create(ITreeItemModel model)
        {
            // A model of any other type throws InvalidCastException at the cast, and no service is
            // taken from the provider.
            return new GlobalContextPropertyViewModel((GlobalContextProperty)model);
        }
#endregion
    }
