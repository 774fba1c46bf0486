/*
 * Maps a database connection tree model to its view model by a cast and a constructor call.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DatabaseConnectionViewModelFactory : ITreeViewModelFactory<DatabaseConnectionViewModel>
{
    private readonly IServiceProvider _provider;

    public DatabaseConnectionViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Always throws NotSupportedException, because the connection view model must wrap an existing
    /// model.
    /// </summary>
    DatabaseConnectionViewModel ITreeViewModelFactory<DatabaseConnectionViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Reachable only through the factory interface; a model that is not a DatabaseConnection makes
    /// the cast throw InvalidCastException.
    /// </summary>
    DatabaseConnectionViewModel ITreeViewModelFactory<DatabaseConnectionViewModel>.Create(ITreeItemModel model)
    {
        return new DatabaseConnectionViewModel((DatabaseConnection)model);
    }
}
