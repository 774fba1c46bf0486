/*
 * Turns a NavigationToChildDataObjectProperty tree item into a
 * NavigationToChildDataObjectPropertyViewModel; the view model takes the model as its only
 * constructor argument.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class NavigationToChildDataObjectPropertyViewModelFactory : ITreeViewModelFactory<NavigationToChildDataObjectPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public NavigationToChildDataObjectPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException; callers must pass a model to the other overload to
        /// get a view model.
        /// </summary>
        NavigationToChildDataObjectPropertyViewModel ITreeViewModelFactory<NavigationToChildDataObjectPropertyViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A model of any other type makes the cast throw InvalidCastException, and no view model
        /// is created.
        /// </summary>
        NavigationToChildDataObjectPropertyViewModel ITreeViewModelFactory<NavigationToChildDataObjectPropertyViewModel>.Create(ITreeItemModel model)
        {
            return new NavigationToChildDataObjectPropertyViewModel((global::SolveLix.CodeCruiser.Data.DataObjects.NavigationToChildDataObjectProperty)model);
        }
    }
}
