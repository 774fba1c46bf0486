/*
 * Builds the view model for a custom type node from the cast model and a types area view model
 * factory resolved from the service provider on each call.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class CustomTypeViewModelFactory : ITreeViewModelFactory<CustomTypeViewModel>
{
    private readonly IServiceProvider _provider;

    public CustomTypeViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, because there is no model to wrap.
    /// </summary>
    CustomTypeViewModel ITreeViewModelFactory<CustomTypeViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// The cast throws InvalidCastException for a non-CustomType model, and GetRequiredService
    /// throws InvalidOperationException if no ITypesAreaViewModelFactory is registered.
    /// </summary>
    CustomTypeViewModel ITreeViewModelFactory<CustomTypeViewModel>.Create(ITreeItemModel model)
    {
        return new CustomTypeViewModel((CustomType)model, _provider.GetRequiredService<ITypesAreaViewModelFactory>());
    }
}
