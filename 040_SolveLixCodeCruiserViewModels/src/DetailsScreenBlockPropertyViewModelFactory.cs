/*
 * Wraps a details screen block property tree model in its view model through a cast and a
 * constructor call.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DetailsScreenBlockPropertyViewModelFactory : ITreeViewModelFactory<DetailsScreenBlockPropertyViewModel>
{
    private readonly IServiceProvider _provider;

    public DetailsScreenBlockPropertyViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, since the property view model cannot be created without a
    /// model.
    /// </summary>
    DetailsScreenBlockPropertyViewModel ITreeViewModelFactory<DetailsScreenBlockPropertyViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// This explicit interface implementation is the only entry point of the factory; a model of
    /// any type other than DetailsScreenBlockProperty makes the cast throw InvalidCastException.
    /// </summary>
    DetailsScreenBlockPropertyViewModel ITreeViewModelFactory<DetailsScreenBlockPropertyViewModel>.Create(ITreeItemModel model)
    {
        return new DetailsScreenBlockPropertyViewModel((DetailsScreenBlockProperty)model);
    }
}
