/*
 * Turns a delete entity action tree model into its view model by casting the generic model and
 * calling the constructor.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DeleteEntityActionViewModelFactory : ITreeViewModelFactory<DeleteEntityActionViewModel>
{
    private readonly IServiceProvider _provider;

    public DeleteEntityActionViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, because the action view model can only wrap an existing model.
    /// </summary>
    DeleteEntityActionViewModel ITreeViewModelFactory<DeleteEntityActionViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Called only through ITreeViewModelFactory; a model that is not a DeleteEntityAction fails
    /// the cast with InvalidCastException.
    /// </summary>
    DeleteEntityActionViewModel ITreeViewModelFactory<DeleteEntityActionViewModel>.Create(ITreeItemModel model)
    {
        return new DeleteEntityActionViewModel((DeleteEntityAction)model);
    }
}
