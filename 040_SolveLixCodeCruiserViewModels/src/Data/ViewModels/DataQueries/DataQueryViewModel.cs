/*
 * Presents a data query as a tree node whose children are its query properties. It keeps the
 * query's sorting, filter and dependent screen blocks in step with those children. The fields and
 * filter sub view models are built together by the injected factory on first access to either. The
 * filter is refreshed when fields change, when a child's Name or Type changes, or when the query's
 * Filter property changes. RefreshSortOrder keeps the sorting orders of the properties as a
 * gapless 1-based sequence, and ChangeSorting and ChangeSortingOrder suppress it while they
 * assign. Removing a property clears its sorting, renumbers the rest and removes its fields from
 * screen blocks that use this query.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Common.Collections;
using SolveLix.Common.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.Controls;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    [AddNew(typeof(Resources), "DataQuery", NameSuffix = "NewDataSource", IconFileName = "data-source")]
    public sealed class DataQueryViewModel : BaseTreeAreaViewModel<DataQuery, DataQueryProperties>, IDataSourceViewModel, ISystem, IWizardModel
    {
        /// <summary>
        /// Created lazily, together with _filterViewModel, by InitSubModels; it stays null until
        /// FieldsViewModel or FilterViewModel is first read.
        /// </summary>
        private FieldsDataSourceViewModel _fieldsViewModel;
        private FilterDataQueryViewModel _filterViewModel;
        /// <summary>
        /// True only while ChangeSorting or ChangeSortingOrder assigns a value; while it is true,
        /// RefreshSortOrder returns without renumbering.
        /// </summary>
        private bool _skipReordering;
        /// <summary>
        /// Created on the first read of Children; it forwards property changes of child items to
        /// ItemPropertyChanged.
        /// </summary>
        private TreeItemViewModelObserver _treeItemViewModelObserver;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataQueryViewModel"/> class.
        /// </summary>
        public DataQueryViewModel(DataQuery model, IDataQueryViewModelAreaFactory factory)
            : base(model, viewModel => ((DataQueryViewModel)viewModel).FieldsViewModel, null)
        {
            // The delegate passed to the base reads FieldsViewModel, which builds the sub view
            // models through this factory.
            SubModelsFactory = factory;
        }

        private IDataQueryViewModelAreaFactory SubModelsFactory { get; }

        private void InitSubModels()
        {
            // Only _fieldsViewModel is tested because both sub view models are assigned in the
            // same block.
            if (_fieldsViewModel == null)
            {
                _fieldsViewModel = SubModelsFactory.CreateFields(this);
                // Any change to the field set rebuilds the filter's left operand members through
                // FieldsViewModel_FieldsChanged.
                _fieldsViewModel.FieldsChanged += FieldsViewModel_FieldsChanged;
                _filterViewModel = SubModelsFactory.CreateFilter(this);
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        public override TreeViewModelAdvObservableCollection Children
        {
            get
            {
                // The observer is attached once and lazily, so child property changes reach
                // ItemPropertyChanged only after Children has been read at least once.
                if (_treeItemViewModelObserver == null)
                {
                    _treeItemViewModelObserver = new TreeItemViewModelObserver(base.Children);
                    _treeItemViewModelObserver.PropertyChanged += ItemPropertyChanged;
                }

                return base.Children;
            }
        }

        /// <summary>
        /// Gets the supported children.
        /// </summary>
        public override Type[] SupportedChildren => new[]
        {
            typeof(ComputedDataQueryPropertyViewModel),
        };

        /// <summary>
        /// Gets a value indicating whether this element can be copied. 
        /// </summary>
        public override bool CanCopy => true;

        /// <summary>
        /// Copies model.
        /// </summary>
        public override ITreeItemModel CopyModel(ITreeItemViewModel parent)
        {
            // The clone of this query's model is the copy; the parent argument is not used.
            return Model.Clone();
        }

        public IEnumerable<ITypedMemberViewModel> GetBindingMembers()
        {

            // Recursive, so nested query properties are offered as binding members too, unlike the
            // sorting lists, which look only at direct children.
            return Children.Recursive().OfType<IDataQueryPropertyViewModel>();
        }

        /// <summary>
        /// Gets the fields view model.
        /// </summary>
        public FieldsDataSourceViewModel FieldsViewModel
        {
            get
            {
                InitSubModels();
                return _fieldsViewModel;
            }
        }

        /// <summary>
        /// Gets the filter view model.
        /// </summary>
        public FilterDataQueryViewModel FilterViewModel
        {
            get
            {
                InitSubModels();
                return _filterViewModel;
            }
        }

        /// <summary>
        /// Gets a default name of icon used when its not set yet in model.
        /// </summary>
        public override string DefaultIconName => "data-source";

        /// <summary>
        /// Gets the sorting items.
        /// </summary>
        public IEnumerable<SortingItem> SortingItems => GetSortingItems();

        private IEnumerable<SortingItem> GetSortingItems()
        {
            // Builds a new materialized list on each read, holding the direct child properties
            // whose AllowSorting returns true.
            return Children.OfType<IDataQueryPropertyViewModel>().Where(p => p.AllowSorting()).Select(child => new SortingItem(child)).ToList();
        }

        /// <summary>
        /// Gets the selected sorting items.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SortingItem> SelectedSortingItems => GetSelectedSortingItems();

        public override void RefreshBottomGlyph()
        {
            // Recomputed from the query model by the security glyph helper each time the glyph is
            // refreshed.
            BottomGlyphIconName = SecurityBottomGlyphHelper.GetSecurityGlyph(Model);
        }

        private System.Collections.ObjectModel.ObservableCollection<SortingItem> GetSelectedSortingItems()
        {
            // A new collection is returned on every read, so bindings see updates only through the
            // SelectedSortingItems notifications raised by OnChildrenChanged and RefreshSortOrder.
            var collection = new System.Collections.ObjectModel.ObservableCollection<SortingItem>();
            foreach (var child in Children.OfType<IDataQueryPropertyViewModel>().Where(p => p.Properties.HasSorting).OrderBy(p => p.Properties.SortingOrder))
            {
                collection.Add(new SortingItem(child));
            }

            return collection;
        }

        /// <summary>
        /// Gets the model children.
        /// </summary>
        protected override IEnumerable<ITreeItemModel> GetModelChildren()
        {
            return Model.Properties;
        }

        /// <summary>
        /// Gets the children container.
        /// </summary>
        /// <param name="itemModelType">The type.</param>
        public override IAdvList GetChildrenContainer(Type itemModelType)
        {
            // Every type assignable to IDataQueryProperty is stored in the query's Properties
            // list; other types fall back to the base container.
            if (typeof(IDataQueryProperty).IsAssignableFrom(itemModelType))
            {
                return Model.Properties;
            }

            return base.GetChildrenContainer(itemModelType);
        }

        protected override bool BeforeRemoveChildModel(ITreeItemModel model)
        {
            if (model is IDataQueryProperty queryProperty)
            {
                // Sorting is reset to NotSorted before RefreshSortOrder renumbers, so the removed
                // property does not keep a place in the sort sequence.
                queryProperty.Sorting = Sorting.NotSorted;
                RefreshSortOrder();
                return true;
            }

            return false;
        }

        protected override void AfterRemoveChildModel(ITreeItemModel model)
        {
            if (model is IDataQueryProperty queryProperty)
            {
                // Runs after the removal so that screen blocks bound to this query drop the fields
                // built from the removed property.
                RemovePropertyDependencies(queryProperty);
            }
        }

        private void RemovePropertyDependencies(IDataQueryProperty property)
        {
            // Screen blocks are gathered from the enclosing module, plus the inline blocks
            // embedded in its screens' block regions; Union drops blocks found both ways, and only
            // blocks with fields are kept.
            var module = Parent.GetParent<ModuleViewModel>();
            foreach (var screenBlock in module
                         .GetScreenBlocks()
                         .Union(module.GetScreens().SelectMany(s => s.GetBlockRegions()).Where(region => region.Properties.HasScreenBlock && region.Properties.ScreenBlockViewModel.Properties.Inline).Select(region => region.Properties.ScreenBlockViewModel))
                         .OfType<IScreenBlockWithFieldsViewModel>())
            {
                // Only blocks whose data source is this query's model lose fields.
                if (screenBlock.Properties.DataSource == Model)
                {
                    screenBlock.RemoveFields(property);
                }
            }
        }

        protected override void OnPropertiesChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(DataQuery.PrimaryEntity):
                    // Direct path-property children are told their path changed, so anything
                    // derived from their path is refreshed when the primary entity changes.
                    foreach (var pathProperty in Children.OfType<PathDataQueryPropertyViewModel>())
                    {
                        pathProperty.Properties.RaisePathChanged();
                    }

                    break;
                case "Filter":
                    FilterViewModel.UpdateFilter();
                    break;
            }
        }

        /// <summary>
        /// Handles the ChildrenChanged event.
        /// </summary>
        protected override void OnChildrenChanged()
        {
            // Both sorting lists are rebuilt on each read, so these notifications are what make
            // bound views re-read them after children are added or removed.
            OnPropertyChanged(nameof(SortingItems));
            OnPropertyChanged(nameof(SelectedSortingItems));
        }

        private void FieldsViewModel_FieldsChanged(object sender, System.EventArgs eventArgs)
        {
            FilterViewModel.UpdateLeftOperandMembers();
        }

        /// <summary>
        /// Changes the sorting.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="value">The value.</param>
        public void ChangeSorting(IDataQueryPropertyViewModel child, Sorting value)
        {
            // The flag stops RefreshSortOrder from renumbering during the assignment; the finally
            // block clears it even if the setter throws.
            _skipReordering = true;
            try
            {
                child.Properties.Sorting = value;
            }
            finally
            {
                _skipReordering = false;
            }
        }

        /// <summary>
        /// Changes the sorting order.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="value">The value.</param>
        public void ChangeSortingOrder(IDataQueryPropertyViewModel child, int value)
        {
            _skipReordering = true;
            try
            {
                // value is zero-based while SortingOrder is one-based, so a value of 0 stores 1.
                child.Properties.SortingOrder = value + 1;
            }
            finally
            {
                _skipReordering = false;
            }
        }

        /// <summary>
        /// Refreshes the sorting.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public void RefreshSortOrder(IDataQueryPropertyViewModel viewModel = null, int preferOrder = -1)
        {
            // Calls made while ChangeSorting or ChangeSortingOrder is assigning are ignored here.
            if (_skipReordering)
            {
                return;
            }

            // A snapshot of the currently sorted properties in their present order; unsorted
            // properties are reset to 0 so they carry no stale position.
            var sorted = Model.Properties.Where(p => p.HasSorting).OrderBy(p => p.SortingOrder).ToArray();
            foreach (var p in Model.Properties.Where(p => !p.HasSorting))
            {
                p.SortingOrder = 0;
            }

            if (viewModel != null)
            {
                var property = viewModel.Model;
                if (property.HasSorting)
                {
                    // An out-of-range or default preferOrder puts the property last; with three
                    // sorted properties, -1 and 5 both become 3.
                    if (preferOrder > sorted.Length || preferOrder <= 0)
                    {
                        preferOrder = sorted.Length;
                    }

                    property.SortingOrder = preferOrder;
                    var sourceIndex = Array.IndexOf(sorted, property);
                    // Before re-sorting, the moved property is swapped to the end or the start of
                    // the array, and because OrderBy is stable this decides ties with the property
                    // already holding preferOrder. Moving A from 1 to 3 in A1,B2,C3 gives [C,B,A],
                    // which sorts to B2,C3,A3 and renumbers as B,C,A. Moving C from 3 to 1 gives
                    // [C,B,A], which sorts to C1,A1,B2 and renumbers as C,A,B.
                    if (sourceIndex < preferOrder - 1)
                    {
                        sorted[sourceIndex] = sorted[sorted.Length - 1];
                        sorted[sorted.Length - 1] = property;
                    }
                    else if (sourceIndex > preferOrder - 1)
                    {
                        sorted[sourceIndex] = sorted[0];
                        sorted[0] = property;
                    }
                }

                sorted = sorted.OrderBy(p => p.SortingOrder).ToArray();
            }

            // Renumbers the final order as 1..n with no gaps or duplicates; the change
            // notification then makes SelectedSortingItems be re-read.
            var i = 1;
            foreach (var item in sorted)
            {
                item.SortingOrder = i++;
            }

            OnPropertyChanged(nameof(SelectedSortingItems));
        }

        /// <summary>
        /// Gets the data source model.
        /// </summary>
        IDataSource IDataSourceViewModel.Model => Model;

        IEnumerable<IEntityFieldViewModel> IDataSourceViewModel.GetFields()
        {
            // Recursive, like GetBindingMembers, so nested entity fields are reported as well.
            return Children.Recursive().OfType<IEntityFieldViewModel>();
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public override string TypeName => Resources.DataQueryTypeName;

        /// <summary>
        /// Gets the name of the type in plural form.
        /// </summary>
        /// <value>The name of the type.</value>
        public override string TypePluralName => Resources.DataQueryTypePluralName;

        private void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                case "Type":
                    // A renamed or retyped child changes the members offered as filter left
                    // operands, so they are rebuilt.
                    FilterViewModel.UpdateLeftOperandMembers();
                    break;
            }
        }
    }
}
