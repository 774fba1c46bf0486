/*
 * Wraps a custom type property tree model in its view model by casting the generic model and
 * calling the constructor.
 */
using System;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class CustomTypePropertyViewModelFactory : ITreeViewModelFactory<CustomTypePropertyViewModel>
{
    private readonly IServiceProvider _provider;

    public CustomTypePropertyViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Throws NotSupportedException, since a property view model must wrap an existing model.
    /// </summary>
    CustomTypePropertyViewModel ITreeViewModelFactory<CustomTypePropertyViewModel>.Create() => throw new NotSupportedException();

    /// <summary>
    /// Usable only through the factory interface; a model of any type other than CustomTypeProperty
    /// makes the cast throw InvalidCastException.
    /// </summary>
    CustomTypePropertyViewModel ITreeViewModelFactory<CustomTypePropertyViewModel>.Create(ITreeItemModel model)
    {
        return new CustomTypePropertyViewModel((CustomTypeProperty)model);
    }
}
