/*
 * Creates the view model for a data object node, combining the cast model with a data object tab
 * view model factory that is resolved from the service provider whenever an item is created.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DataObjectViewModelFactory : ITreeViewModelFactory<DataObjectViewModel>
{
    private readonly IServiceProvider _provider;

    public DataObjectViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, since the view model needs an existing data object.
    /// </summary>
    DataObjectViewModel ITreeViewModelFactory<DataObjectViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// The cast throws InvalidCastException for any model other than a DataObject;
    /// GetRequiredService throws InvalidOperationException if no IDataObjectTabViewModelFactory is
    /// registered, and its lifetime decides whether data objects share one tab factory.
    /// </summary>
    DataObjectViewModel ITreeViewModelFactory<DataObjectViewModel>.Create(ITreeItemModel model)
    {
        return new DataObjectViewModel((DataObject)model,
                                       _provider.GetRequiredService<IDataObjectTabViewModelFactory>());
    }
}
