/*
 * Supplies the property panels for the item selected in the tree and keeps the solution's resource
 * manager for the view. On each selection change it asks the item for its edit property
 * decorators, stores them as an array and raises a change. When there are several, each one is
 * wrapped so its name also shows its position out of the total. The wrapper passes every other
 * member and each event subscription through to the decorator it holds.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Common;

public sealed class PropertiesExplorerViewModel : NotifyObject, ISolutionObserver, ISelectedItemObserver
{
    #region OneOfPropertiesDecorator
    public sealed class OneOfPropertiesDecorator : IPropertiesDecorator
    {
        #region fields
        private readonly IPropertiesDecorator _decorator;

        private readonly int _index;
        private readonly int _count;
        #endregion

        #region Construction
        public OneOfPropertiesDecorator(IPropertiesDecorator decorator, int index, int count)
        {
            _decorator = decorator;
            _index = index;
            _count = count;
        }
        #endregion

        #region Notification members
        public event PropertyChangedEventHandler? PropertyChanged
        {
            // Handlers are attached to the wrapped decorator itself, so its notifications reach
            // them directly.
            add { _decorator.PropertyChanged += value; }
            remove { _decorator.PropertyChanged -= value; }
        }
        #endregion

        #region Properties
        public string? IconName => _decorator.IconName;
        public string? BottomGlyphIconName => _decorator.BottomGlyphIconName;

        /// <summary>
        /// The index and count are formatted into the localized IndexOfCount resource and appended
        /// to the inner name.
        /// </summary>
        public string Name => _decorator.Name + String.Format(Resources.IndexOfCount, _index, _count);
        public object? Content => _decorator.Content;

        public bool IsReadOnly
        {
            get => _decorator.IsReadOnly;
            set { _decorator.IsReadOnly = value; }
        }
        #endregion
    }

    #endregion

    #region Properties
    private IViewResourceManager _resourceManager;
    public IViewResourceManager ResourceManager
    {
        get => _resourceManager;
        set
        {
            _resourceManager = value;
            OnPropertyChanged(nameof(ResourceManager));
        }
    }

    private bool _isReadOnly;
    private IPropertiesDecorator[]? _properties;
    public IEnumerable<IPropertiesDecorator>? SelectedProperties => _properties;

    public bool IsReadOnly
    {
        get => _isReadOnly;
        set
        {
            _isReadOnly = value;
            OnPropertyChanged(nameof(IsReadOnly));
        }
    }

    public void UpdateReadOnly()
    {

    }
    #endregion

    #region Implicit Implementation
    void ISolutionObserver.UpdateSolution(IViewModelSolutionServiceContext context)
    {
        // The resource manager comes from each new solution context, and setting it raises its own
        // change notification.
        ResourceManager = context.ResourceManager;
    }
    void ISolutionObserver.SaveSolutionLayout(SolutionLayoutSettings settings) { }
    void ISolutionObserver.RestoreSolutionLayout(ITreeItemViewModelResolver solutionMap, SolutionLayoutSettings settings) { }
    void ISelectedItemObserver.ChangeSelectedItem(SelectedItemEventArgs args)
    {
        var model = args.Item;
        var properties = model?.GetEditProperties();
        // Returns early when the new sequence is the same reference as the stored array, for
        // example when both are null because neither selection has properties.
        if (ReferenceEquals(_properties, properties))
            return;
        _properties = null;
        if (properties != null)
        {
            _properties = properties.ToArray();
            // Only lists of two or more are wrapped: three decorators get positions 1 of 3, 2 of 3
            // and 3 of 3, while a single one keeps its plain name.
            if (_properties.Length > 1)
                _properties = _properties.Select((pd, i) => new OneOfPropertiesDecorator(pd, i + 1, _properties.Length)).Cast<IPropertiesDecorator>().ToArray();
        }
        OnPropertyChanged(nameof(SelectedProperties));
    } 
    #endregion
}
