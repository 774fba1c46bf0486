/*
 * Turns a NavigationToParentDataObjectProperty tree item into a
 * NavigationToParentDataObjectPropertyViewModel; the view model takes the model as its only
 * constructor argument.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class NavigationToParentDataObjectPropertyViewModelFactory : ITreeViewModelFactory<NavigationToParentDataObjectPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public NavigationToParentDataObjectPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException; callers must pass a model to the other overload to
        /// get a view model.
        /// </summary>
        NavigationToParentDataObjectPropertyViewModel ITreeViewModelFactory<NavigationToParentDataObjectPropertyViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A model of any other type makes the cast throw InvalidCastException, and no view model
        /// is created.
        /// </summary>
        NavigationToParentDataObjectPropertyViewModel ITreeViewModelFactory<NavigationToParentDataObjectPropertyViewModel>.Create(ITreeItemModel model)
        {
            return new NavigationToParentDataObjectPropertyViewModel((global::SolveLix.CodeCruiser.Data.DataObjects.NavigationToParentDataObjectProperty)model);
        }
    }
}
