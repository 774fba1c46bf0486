/*
 * Builds the view model for a data query node from the cast model and an area factory resolved
 * from the service provider on each call.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DataQueryViewModelFactory : ITreeViewModelFactory<DataQueryViewModel>
{
    private readonly IServiceProvider _provider;

    public DataQueryViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, because there is no model to wrap.
    /// </summary>
    DataQueryViewModel ITreeViewModelFactory<DataQueryViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// A non-DataQuery model makes the cast throw InvalidCastException; a missing
    /// IDataQueryViewModelAreaFactory registration makes GetRequiredService throw
    /// InvalidOperationException.
    /// </summary>
    DataQueryViewModel ITreeViewModelFactory<DataQueryViewModel>.Create(ITreeItemModel model)
    {
        return new DataQueryViewModel((DataQuery)model, _provider.GetRequiredService<IDataQueryViewModelAreaFactory>());
    }
}
