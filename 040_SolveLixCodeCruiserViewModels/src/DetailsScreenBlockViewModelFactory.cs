/*
 * Turns a details screen block tree model into its view model by casting the generic model and
 * calling the constructor.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DetailsScreenBlockViewModelFactory : ITreeViewModelFactory<DetailsScreenBlockViewModel>
{
    private readonly IServiceProvider _provider;

    public DetailsScreenBlockViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, because there is no model to wrap.
    /// </summary>
    DetailsScreenBlockViewModel ITreeViewModelFactory<DetailsScreenBlockViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Reachable only through ITreeViewModelFactory; a model that is not a DetailsScreenBlock fails
    /// the cast with InvalidCastException.
    /// </summary>
    DetailsScreenBlockViewModel ITreeViewModelFactory<DetailsScreenBlockViewModel>.Create(ITreeItemModel model)
    {
        return new DetailsScreenBlockViewModel((DetailsScreenBlock)model);
    }
}
