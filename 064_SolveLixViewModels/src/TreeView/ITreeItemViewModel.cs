using System;
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.Wizards;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.TreeView.ViewModelManager;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.TreeView
{
    /// <summary>
    /// One node of the project tree. Children holds every child and VisibleChildren only the
    /// visible ones; both are observable. The Can flags gate adding, removing, copying and cutting.
    /// FindChildren with its default arguments looks only at direct children, initialized or not.
    /// The interface also carries the AsResolveFactoryParameter marker.
    /// </summary>
    [VelveLia.Extensions.DependencyInjection.AsResolveFactoryParameter]
    public interface ITreeItemViewModel : ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem
    {
        /// <summary>
        /// Gets the model of the service.
        /// </summary>
        ITreeItemModel Model { get; }

        /// <summary>
        /// Gets the name of the view model for the UI.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the name of the icon for the TreeView.
        /// </summary>
        string DefaultIconName { get; }

        /// <summary>
        /// Gets current icon that is displayed on this item.
        /// </summary>
        string IconName { get; }

        /// <summary>
        /// Gets the name of the button glyph icon, if provided.
        /// </summary>
        string BottomGlyphIconName { get; }
                
        /// <summary>
        /// Gets the TreeView item key.
        /// </summary>
        string ItemKey { get; }

        /// <summary>
        /// Gets or sets the value indicating that current item is selected by the user.
        /// </summary>
        bool IsSelected { get; set; }
        
        /// <summary>
        /// Gets or sets the value indicating that current IItem is expanded.
        /// </summary>
        bool IsExpanded { get; set; }
        
        /// <summary>
        /// Gets or sets the value indicating that current item is in the edit mode.
        /// </summary>
        bool IsInEditMode { get; set; }

        /// <summary>
        /// Gets the document highlighted as active for the current item.
        /// </summary>
        IDocumentAreaHolderTreeItemViewModel DocumentViewModel { get; }

        /// <summary>
        /// Gets the parent view model or null, if current item is not a root.
        /// </summary>
        ITreeItemViewModel Parent { get; }

        /// <summary>
        /// Gets the properties view model for the property view.
        /// </summary>
        IModelProperties Properties { get; }

        /// <summary>
        /// Gets the attached properties.
        /// </summary>
        IReadOnlyList<IPropertiesDecorator> AttachedProperties { get; }
        
        /// <summary>
        /// Gets the properties view model for an item overview (collapsed item on screen).
        /// </summary>
        IOverviewProperties OverviewProperties { get; }

        /// <summary>
        /// Gets the value indicating that current type support children.
        /// </summary>
        Type[] SupportedChildren { get; }

        /// <summary>
        /// Gets the collection of the visible children.
        /// </summary>
        IAdvObservableCollection<ITreeItemViewModel> VisibleChildren { get; }
        
        /// <summary>
        /// Gets an observable collection of the children for this item.
        /// </summary>
        IAdvObservableCollection<ITreeItemViewModel> Children { get; }

        /// <summary>
        /// Gets the value indicating that new child can be added to current item.
        /// </summary>
        bool CanAddChild { get; }

        /// <summary>
        /// Gets the value indicating that current item can be removed from the service.
        /// </summary>
        bool CanRemove { get; }

        /// <summary>
        /// Gets the value indicating that current item can be copied.
        /// </summary>
        bool CanCopy { get; }

        /// <summary>
        /// Gets the value indicating that current item can be cut.
        /// </summary>
        bool CanCut { get; }

        /// <summary>
        /// Copy model with renamed fullname.
        /// </summary>
        ITreeItemModel CopyModel(ITreeItemViewModel parent);

        /// <summary>
        /// Gets the value indicating that current item supports folders.
        /// </summary>
        bool SupportFolders { get; }

        /// <summary>
        /// Gets the value indicating that the view model represents a VisualStudio Folder item.
        /// </summary>
        bool IsFolder { get; }

        /// <summary>
        /// Gets or sets the value indicating that item is the candidate for cut and move operation.
        /// </summary>
        bool IsCutted { get; set; }

        /// <summary>
        /// Gets the value indicating that tree item address is not included to the path for the DSL items.
        /// </summary>
        bool IsTreePathSkipped { get; }

        /// <summary>
        /// <see cref="ITreeItemModel.FullName"/> provides the value indicating that current item name appears in the hierarchy,...
        /// ...or is not. You have to change this behavior from true to false for any normal ((grand)...parent) node.
        /// </summary>
        bool IncludeToFullName { get; }

        ITreeItemViewModel NavigationItem { get; }

        /// <summary>
        /// Creates a child from a view model type; the generic form returns it already typed.
        /// </summary>
        TViewModel AddChild<TViewModel>() where TViewModel : ITreeItemViewModel;

        /// <summary>
        /// Type-based form for callers that know the view model type only at run time.
        /// </summary>
        ITreeItemViewModel AddChild(Type viewModelType);

        /// <summary>
        /// The bool result reports whether the child was actually removed.
        /// </summary>
        bool RemoveChild(ITreeItemViewModel child);

        /// <summary>
        /// Move selected item between parents.
        /// Do not support DragDrop action. 
        /// </summary>
        /// <returns>Returns the value indicating that item was moved.</returns>
        bool MoveTo(ITreeItemViewModel item);
        
        /// <summary>
        /// Notification from a child that it became selected.
        /// </summary>
        void ChildIsSelected(ITreeItemViewModel child);

        IEnumerable<string> GetAllChildrenNames();

        IEnumerable<string> GetAllScopeChildrenNames<T>();

        /// <summary>
        /// Adds a child view model.
        /// </summary>
        /// <param name="model">The <see cref="ITreeItemModel"/> that corresponds with the model of the requested child.</param>
        /// <returns>Returns the created and added view model.</returns>
        ITreeItemViewModel? AddChild(ITreeItemModel model);
        
        /// <summary>
        /// Gets the collection of the property items for the Edit Mode.
        /// </summary>
        IEnumerable<IPropertiesDecorator> GetEditProperties();

        /// <summary>
        /// Tries to find all the children of the <see cref="ITreeItemViewModel"/> that correspond with the filters.
        /// </summary>
        /// <typeparam name="T">Static type of the child.</typeparam>
        /// <param name="predicate">Lambda expression to filter the children.</param>
        /// <param name="recursive">Indicate recursive lookup in the children.</param>
        /// <param name="onlyInitialized">Gets the value indicating the search should be performed only in the initialized items.</param>
        IEnumerable<T> FindChildren<T>(Func<T, bool>? predicate = null, bool recursive = false, bool onlyInitialized = false);

        /// <summary>
        /// Gets the closest parent of the type <see cref="T"/>.
        /// </summary>
        T? GetParent<T>(bool startFromCurrent = false) where T : class, ITreeItemViewModel;

        void RefreshChildren();

        /// <summary>
        /// Singular type name; TypePluralName holds the plural form.
        /// </summary>
        string TypeName { get; }

        string TypePluralName { get; }

        /// <summary>
        /// Typed as IRootViewModel, so key lookup and the factory are reachable from any node.
        /// </summary>
        IRootViewModel Root { get; }
    }
}
