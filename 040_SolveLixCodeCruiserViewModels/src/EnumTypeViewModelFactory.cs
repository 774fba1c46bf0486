/*
 * Wraps an EnumType tree model in an EnumTypeViewModel, together with the types-area factory
 * resolved from the service provider.
 */
using System;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class EnumTypeViewModelFactory : ITreeViewModelFactory<EnumTypeViewModel>
    {
        private readonly IServiceProvider _provider;

        public EnumTypeViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        EnumTypeViewModel ITreeViewModelFactory<EnumTypeViewModel>.Create()
        {
            // A view model without a model is never produced; this overload always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
        
        EnumTypeViewModel ITreeViewModelFactory<EnumTypeViewModel>.Create(ITreeItemModel model)
        {
            // Arguments are evaluated left to right, so the cast runs first: a wrong model type
            // throws InvalidCastException before the provider is asked. An unregistered types-area
            // factory throws InvalidOperationException.
            return new EnumTypeViewModel((EnumType)model,
                _provider.GetRequiredService<ITypesAreaViewModelFactory>());
        }
#endregion
    }
