/*
 * Maps a control tree model to its view model with a cast and a constructor call; no services are
 * involved.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ControlViewModelFactory : ITreeViewModelFactory<ControlViewModel>
{
    private readonly IServiceProvider _provider;

    public ControlViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Always throws NotSupportedException.
    /// </summary>
    ControlViewModel ITreeViewModelFactory<ControlViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// A model that is not a Control makes the cast fail with InvalidCastException.
    /// </summary>
    ControlViewModel ITreeViewModelFactory<ControlViewModel>.Create(ITreeItemModel model)
    {
        return new ControlViewModel((Control)model);
    }
}
