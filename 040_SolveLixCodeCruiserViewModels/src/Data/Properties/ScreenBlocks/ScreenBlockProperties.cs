/*
 * Three abstract bases serve the screen block panels. The block base keeps the data source as a
 * tree key, resolves it to a model and a view model, and raises every dependent name when it
 * changes. The fields base mirrors, in an observable collection, the source fields used by the
 * block's properties, and turns adds, removes and resets on that collection into field changes on
 * the block's view model. The property base links one block field to an entity field, found by
 * key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Base for the properties of a screen block: the data source is chosen by its tree key.
    /// </summary>
    public abstract class ScreenBlockProperties<TModel, TViewModel> : BaseProperties<TModel, TViewModel>, IScreenBlockProperties
        where TModel : ScreenBlock
        where TViewModel : IScreenBlockViewModel
    {
        [Browsable(false)]
        public virtual string DataSourceQueryPrefix { get; set; }

        [Browsable(false)]
        public TreeItemKey DataSourceKey
        {
            get => Model.DataSource?.TreeKey;
            set
            {
                // Setting the same key does nothing, so nothing is resolved and no events are
                // raised; a null key clears the source without resolving.
                if (Equals(DataSourceKey, value))
                    return;

                Model.DataSource = value == null ? null : ResolveDataSource(value);
                OnDataSourceChanged();
            }
        }

        [Browsable(false)]
        public IDataSource DataSource => Model.DataSource;

        /// <summary>
        /// Resolved anew from the current source's key on each read; null while the block has no
        /// source.
        /// </summary>
        [Browsable(false)]
        public IDataSourceViewModel DataSourceViewModel => Model.DataSource == null ? null : ResolveDataSourceViewModel(Model.DataSource.TreeKey);

        /// <summary>
        /// True only when the view model resolves, so IsValid can be true while this is false.
        /// </summary>
        [Browsable(false)]
        public bool HasDataSource => DataSourceViewModel != null;

        /// <summary>
        /// Copied to a list on each read; with no source it is an empty array, not null.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IEntityFieldViewModel> DataSourceFields => HasDataSource ? DataSourceViewModel.GetFields().ToList() : Array.Empty<IEntityFieldViewModel>();

        [Browsable(false)]
        public bool IsValid => CalcIsValid();

        [Browsable(false)]
        public bool Inline => Model.Inline;

        protected virtual bool CalcIsValid() => Model.DataSource != null;

        /// <summary>
        /// The data source field with the given key; null for no key or a key not in the source.
        /// </summary>
        protected IEntityField ResolveEntityField(TreeItemKey key) =>
            key == null ? null : DataSourceFields.FirstOrDefault(field => field.TreeKey == key)?.Model;

        /// <summary>
        /// Raises "DataSource" too: the block's view model refreshes its regions on that name.
        /// </summary>
        protected virtual void OnDataSourceChanged()
        {
            OnPropertiesChanged(nameof(DataSourceKey), nameof(DataSource), nameof(DataSourceViewModel), nameof(HasDataSource), nameof(DataSourceFields), nameof(IsValid));
        }
    }

    /// <summary>
    /// Base for blocks with fields: <see cref="Fields"/> holds the data source fields placed on the
    /// block; checking or unchecking one adds or removes the block's field.
    /// </summary>
    public abstract class ScreenBlockWithFieldsProperties<TModel, TViewModel> : ScreenBlockProperties<TModel, TViewModel>, IScreenBlockWithColumnsProperties
        where TModel : ScreenBlock, IScreenBlockWithFields
        where TViewModel : IScreenBlockWithFieldsViewModel
    {
        private ObservableCollection<IEntityFieldViewModel> _fields;

        [Browsable(false)]
        public virtual ObservableCollection<IEntityFieldViewModel> Fields
        {
            // Built lazily on first read from the fields the model's properties use; CreateFields
            // has already attached the handler.
            get => _fields ??= CreateFields();
            set
            {
                // The handler moves from the old collection to the new one, so only the current
                // collection drives changes on the view model.
                if (_fields != null)
                    _fields.CollectionChanged -= OnFieldsCollectionChanged;
                _fields = value;
                if (_fields != null)
                    _fields.CollectionChanged += OnFieldsCollectionChanged;
                OnPropertyChanged(nameof(Fields));
            }
        }

        public virtual void RefreshFieldsProperty()
        {
            // Rebuilds the collection from the model's current properties and raises Fields
            // through the setter.
            Fields = CreateFields();
        }

        protected override void OnDataSourceChanged()
        {
            base.OnDataSourceChanged();
            // After the base raises the source names, the view model refreshes its fields for the
            // new source.
            ViewModel.RefreshFields();
        }

        private ObservableCollection<IEntityFieldViewModel> CreateFields()
        {
            // Example: if the properties point at entity fields A and C and the source offers A, B
            // and C, the collection holds the view models of A and C in the source's order.
            var used = Model.Properties.Select(property => property.EntityProperty).ToList();
            var fields = new ObservableCollection<IEntityFieldViewModel>(DataSourceFields.Where(field => used.Contains(field.Model)));
            fields.CollectionChanged += OnFieldsCollectionChanged;
            return fields;
        }

        private void OnFieldsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset carries no item lists, so all of the block's fields are cleared instead.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                ViewModel.ClearFields(true);
                return;
            }

            // Removals are applied before additions, so a replace action swaps the old field's
            // model for the new one.
            if (e.OldItems != null)
                ViewModel.RemoveFields(e.OldItems.Cast<IEntityFieldViewModel>().Select(field => field.Model).ToArray());
            if (e.NewItems != null)
                ViewModel.AddFields(e.NewItems.Cast<IEntityFieldViewModel>().Select(field => field.Model).ToArray());
        }
    }

    /// <summary>
    /// Base for the properties of one field of a block: the field is linked to an entity field.
    /// </summary>
    public abstract class ScreenBlockPropertyProperties<TModel, TViewModel> : BaseProperties<TModel, TViewModel>, IScreenBlockPropertyProperties
        where TModel : ScreenBlockProperty
        where TViewModel : IScreenBlockPropertyViewModel
    {
        [Browsable(false)]
        public TreeItemKey EntityFieldKey
        {
            get => Model.EntityProperty?.TreeKey;
            // The key is looked up among the fields of the parent block's data source; a key that
            // is not found, or a block without a source, sets the field to null.
            set => EntityField = value == null ? null : ((IScreenBlockViewModel)ViewModel.Parent).Properties.DataSource?.Fields.FirstOrDefault(@field => @field.TreeKey == value);
        }

        [Browsable(false)]
        public IEntityField EntityField
        {
            get => Model.EntityProperty;
            set
            {
                // An unchanged field raises nothing and skips OnEntityFieldChanged.
                if (Equals(Model.EntityProperty, value))
                    return;

                Model.EntityProperty = value;
                OnPropertiesChanged(nameof(EntityField), nameof(EntityFieldKey));
                OnEntityFieldChanged();
            }
        }

        public virtual void RaiseAppearanceChanged() { }

        protected virtual void OnEntityFieldChanged() { }
    }
}
