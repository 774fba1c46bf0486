/*
 * Produces the view model for a custom client action node by casting the generic tree item model
 * and passing it to the view model constructor.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class CustomClientActionViewModelFactory : ITreeViewModelFactory<CustomClientActionViewModel>
{
    private readonly IServiceProvider _provider;

    public CustomClientActionViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Not supported, because this factory only wraps an existing model; calling it throws.
    /// </summary>
    CustomClientActionViewModel ITreeViewModelFactory<CustomClientActionViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Reachable only through ITreeViewModelFactory; any model that is not a CustomClientAction
    /// fails the cast with InvalidCastException.
    /// </summary>
    CustomClientActionViewModel ITreeViewModelFactory<CustomClientActionViewModel>.Create(ITreeItemModel model)
    {
        return new CustomClientActionViewModel((CustomClientAction)model);
    }
}
