/*
 * Produces the view model for a custom server action node by casting the generic tree item model
 * and passing it to the view model constructor.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class CustomServerActionViewModelFactory : ITreeViewModelFactory<CustomServerActionViewModel>
{
    private readonly IServiceProvider _provider;

    public CustomServerActionViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Not supported, because this factory only wraps an existing model; calling it throws.
    /// </summary>
    CustomServerActionViewModel ITreeViewModelFactory<CustomServerActionViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Reachable only through ITreeViewModelFactory; any model that is not a CustomServerAction
    /// fails the cast with InvalidCastException.
    /// </summary>
    CustomServerActionViewModel ITreeViewModelFactory<CustomServerActionViewModel>.Create(ITreeItemModel model)
    {
        return new CustomServerActionViewModel((CustomServerAction)model);
    }
}
