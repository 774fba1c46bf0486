/*
 * Gives screen items that wrap a grid layout a tree node that forwards its children to the inner
 * GridLayoutViewModel. It also forwards visibility, add and remove rules, supported types and
 * child containers. The layout view model is created from Model.Content in EndInitialization and
 * is rebuilt by RebindContentFromModel. Until then, Children, GetAllChildrenNames,
 * GetAttachedProperties and GetChildrenContainer fall back to empty or base results.
 * VisibleChildren, CanAddChild, CanRemove and GetSupportedChildren need Content to be set.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    /// <summary>
    /// View model for the <see cref="ScreenContentContainerItem"/> class.
    /// </summary>
    public abstract class ScreenContentContainerItemViewModel<T, TViewModel, TProperties> : ScreenItemViewModel<T, TProperties>, IScreenContentItemViewModel
        where T : ScreenContentContainerItem, new()
        where TViewModel : IScreenContentItemViewModel
        where TProperties : ScreenContentContainerProperties<T, TViewModel>, new()
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">Model of the view model.</param>
        /// <param name="visibleChildrenFilter">An optional filter for filtering visible children.</param>
        protected ScreenContentContainerItemViewModel(T model, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null) : base(model, visibleChildrenFilter)
        {
        }


        /// <summary>
        /// The inner screen content - a grid layout.
        /// </summary>
        public GridLayoutViewModel Content { get; private set; }

        /// <inheritdoc />
        public override IAdvObservableCollection<ITreeItemViewModel> VisibleChildren => Content.VisibleChildren;

        /// <inheritdoc />
        public override TreeViewModelAdvObservableCollection Children => Content == null ? new TreeViewModelAdvObservableCollection() : Content.Children;

        /// <inheritdoc />
        public override bool CanAddChild => Content.CanAddChild;

        /// <inheritdoc />
        public override bool CanRemove => Content.CanRemove;

        /// <inheritdoc />
        public override IEnumerable<string> GetAllChildrenNames()
        {
            // With no content there are no children to name, so an empty list is returned instead
            // of the base enumeration.
            if (Content == null)
            {
                return Array.Empty<string>();
            }

            return base.GetAllChildrenNames();
        }

        /// <inheritdoc />
        public override IEnumerable<IPropertiesDecorator> GetAttachedProperties(ITreeItemViewModel viewModel)
        {
            // Attached properties for children come from the grid layout, which builds their
            // appearance decorators.
            if (Content != null) return Content.GetAttachedProperties(viewModel);
            return base.GetAttachedProperties(viewModel);
        }

        /// <inheritdoc />
        protected override void EndInitialization()
        {
            // Content is the node's only child and is added from the model here, because
            // GetModelChildren contributes none.
            Content = (GridLayoutViewModel)AddChild(Model.Content);
        }

        /// <inheritdoc />
        protected override IEnumerable<ITreeItemModel> GetModelChildren() => null;

        /// <inheritdoc />
        protected override Type[] GetSupportedChildren()
        {
            // Supported child types are those of the layout, so Content must already exist.
            return Content.SupportedChildren;
        }

        /// <inheritdoc />
        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            if (Content == null)
            {
                // Before content exists, a fresh empty list is returned, so nothing added to it
                // reaches the model.
                return new AdvList<IScreenItem>(new List<IScreenItem>());
            }
            return Content.GetChildrenContainer(itemModelType);
        }

        /// <summary>
        /// Recreates the content grid layout view model.
        /// </summary>
        /// <param name="owner">The owning screen view model.</param>
        protected void RebindContentFromModel(ScreenViewModel owner)
        {
            if (Content != null)
            {
                //Make sure subscribers get notified that parent is gone
                foreach (var child in Content.FindChildren<IScreenItemViewModel>().ToArray())
                {
                    // Every screen item below the old layout is reported to the owner. The set is
                    // a snapshot taken up front with ToArray.
                    owner.HandleRemoveScreenItem(child);
                }
                // The layout view model is detached without removing its model, so Model.Content
                // survives and is wrapped again below.
                RemoveDirectChildWithoutModel(Content);
                Content = null;
            }

            // A new layout view model is built from the same model content and added as the only
            // child.
            Content =(GridLayoutViewModel) AddChild(Model.Content);
            //Force it to enumerate again
            OnPropertyChanged(nameof(Children));
            // Children and VisibleChildren pass straight through to Content, so both change
            // notifications are raised for views to pick up the new layout's collections.
            OnPropertyChanged(nameof(VisibleChildren));
        }
    }
}
