/*
 * Wraps a DomainFieldGroup tree model in its view model for the tree view. Both methods are
 * explicit implementations of the generic tree factory interface, so they can be called only
 * through an interface reference.
 */
using System;
using SolveLix.CodeCruiser.Data.Domain;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Domain;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DomainFieldGroupViewModelFactory : ITreeViewModelFactory<DomainFieldGroupViewModel>
    {
        private readonly IServiceProvider _provider;

        public DomainFieldGroupViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        DomainFieldGroupViewModel ITreeViewModelFactory<DomainFieldGroupViewModel>.Create()
        {
            // There is no model to wrap here, so this overload always throws
            // NotSupportedException; callers must use the model overload.
            throw new NotSupportedException();
        }
        
        DomainFieldGroupViewModel ITreeViewModelFactory<DomainFieldGroupViewModel>.Create(ITreeItemModel model)
        {
            // The model is cast directly to DomainFieldGroup, so any other model type throws
            // InvalidCastException, and no service is taken from the provider.
            return new DomainFieldGroupViewModel((DomainFieldGroup)model);
        }
#endregion
    }
