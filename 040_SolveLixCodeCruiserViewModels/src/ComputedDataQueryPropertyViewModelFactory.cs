/*
 * Wraps a computed data query property model in its view model and hands it the field expression
 * processor, which is fetched from the service provider each time an item is created.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ComputedDataQueryPropertyViewModelFactory : ITreeViewModelFactory<ComputedDataQueryPropertyViewModel>
{
    private readonly IServiceProvider _provider;

    public ComputedDataQueryPropertyViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Creation without a model is rejected with NotSupportedException, since the view model needs
    /// a model to wrap.
    /// </summary>
    ComputedDataQueryPropertyViewModel ITreeViewModelFactory<ComputedDataQueryPropertyViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// The model must be a ComputedDataQueryProperty or the cast throws InvalidCastException; a
    /// missing IFieldExpressionProcessor registration makes GetRequiredService throw
    /// InvalidOperationException before the view model is constructed.
    /// </summary>
    ComputedDataQueryPropertyViewModel ITreeViewModelFactory<ComputedDataQueryPropertyViewModel>.Create(ITreeItemModel model)
    {
        return new ComputedDataQueryPropertyViewModel((ComputedDataQueryProperty)model,
                                                      _provider.GetRequiredService<IFieldExpressionProcessor>());
    }
}
