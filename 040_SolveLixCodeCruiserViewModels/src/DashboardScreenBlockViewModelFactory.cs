/*
 * Turns a dashboard screen block tree model into its view model through a cast and a constructor
 * call.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DashboardScreenBlockViewModelFactory : ITreeViewModelFactory<DashboardScreenBlockViewModel>
{
    private readonly IServiceProvider _provider;

    public DashboardScreenBlockViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, because a dashboard block view model can only be made from an
    /// existing model.
    /// </summary>
    DashboardScreenBlockViewModel ITreeViewModelFactory<DashboardScreenBlockViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Called through ITreeViewModelFactory only; a model that is not a DashboardScreenBlock fails
    /// the cast with InvalidCastException.
    /// </summary>
    DashboardScreenBlockViewModel ITreeViewModelFactory<DashboardScreenBlockViewModel>.Create(ITreeItemModel model)
    {
        return new DashboardScreenBlockViewModel((DashboardScreenBlock)model);
    }
}
