/*
 * Exposes the settings of a combo box control as bindable properties for a property editor,
 * reading and writing them straight through to the ComboBoxProperties model held by the parent
 * control. Choosing a data source through DataSourceKey resolves it from the parent's properties
 * and assigns Source. Assigning Source clears the sorting fields, picks default value and display
 * members, and raises change notifications for every dependent list. ValueMembers, DisplayMembers
 * and SortingItems are recomputed on each read from the current source, so any setter that changes
 * Source must raise their names. The filter model reads and writes Model.SourceFilter through
 * delegates, and clearing the filter also switches AlwaysShowOriginValue off.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.ViewModels;
using SolveLix.ViewModels.EditorAttributes;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.Controls;
using SolveLix.ViewModels.TreeView;
using ComboBoxProperties = SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties.ComboBoxProperties;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    /// <summary>
    /// Display attributes sort the bindable properties into Source and Search groups, and their
    /// Order values fix the sequence in which the editor shows them.
    /// </summary>
    public sealed class ComboBoxPropertiesViewModel : ControlPropertiesViewModel<ComboBoxProperties>
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor and returned by Filter, so the editor works with the
        /// same filter instance for the life of this view model.
        /// </summary>
        private readonly DropDownFilterModel _sourceFilterModel;

        #endregion

        #region Constructors

        /// <summary>
        /// The wizard is captured by the last two lambdas, so left members and right links are
        /// computed only when the filter model invokes those delegates, not here.
        /// </summary>
        public ComboBoxPropertiesViewModel(Data.ViewModels.Wizards.PropertyControlViewModel parent,SolveLix.CodeCruiser.Data.Wizards.Wizard wizard)
            :base(parent)
        {
            _sourceFilterModel = new DropDownFilterModel( TypesManager, () => Model.SourceFilter,
                (v) =>
                {
                    Model.SourceFilter = v;
                    // When the new filter leaves HasSourceFilter false, AlwaysShowOriginValue is
                    // reset so that a true value does not linger while its checkbox is disabled.
                    if( !HasSourceFilter )
                        AlwaysShowOriginValue = false;
                    // HasSourceFilter is computed, so its change must be announced here to enable
                    // or disable the AlwaysShowOriginValue and UseFullEntity checkboxes bound to
                    // it.
                    OnPropertyChanged( nameof(HasSourceFilter) );
                },
                    ()=>Model.GetLeftMembers( wizard ),
                    ()=>Model.GetRightLinks( wizard ).ToList()
                );
        }

        #endregion

        #region Source bindings

        /// <summary>
        /// Gets or sets the Data source for list.
        /// </summary>
        /// <value>The Source of ComboBox`s items.</value>
        [GUITreeViewModelComboBox(ItemsSourceBinding = "DataSources")]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBoxSource), Description = nameof(Properties.DisplayResources.ComboBoxSourceDesc), GroupName = nameof(Properties.DisplayResources.Source), Order = 1)]
        public TreeItemKey DataSourceKey
        {
            // The key is not stored; it is derived from Source on every read.
            get => Source.GetTreeKey();
            set
            {
                // Returning early on an unchanged key avoids resolving the data source again and
                // running the reset logic in the Source setter.
                if( Equals( DataSourceKey, value ) )
                    return;

                // Assigning through Source rather than Model.Source runs that setter's reset of
                // sorting fields and default members.
                Source = Parent.Properties.ResolveDataSource( value );

                OnPropertyChanged( nameof(DataSourceKey) );
                // HasSourceFilter depends on HasSource, so both are re-announced after a source
                // change.
                OnPropertiesChanged( "HasSource", "HasSourceFilter"  );
               
            }
        }


        /// <summary>
        /// Supplies the items of the DataSourceKey combo box through its ItemsSourceBinding; it is
        /// not shown as a row of its own.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> DataSources => Parent.Properties.DataSources;


        /// <summary>
        /// Enabled only while a source is selected, since the filter is built from the source's
        /// members.
        /// </summary>
        [GUIDataFilter(IsEnabledBinding = nameof(HasSource))]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.SourceFilter), Description = nameof(Properties.DisplayResources.SourceFilterDesc), GroupName = nameof(Properties.DisplayResources.Source), Order = 2)]
        public IDropDownFilterModel Filter => _sourceFilterModel;



        /// <summary>
        /// Each read builds a new observable collection over Model.SortingFields, wrapping every
        /// SortingEntityField in a SortingItem and casting item.Data back; GetSortingEntityField
        /// relies on that cast.
        /// </summary>
        [GUISortingCheckedListComboBox(ItemsSourceBinding = nameof(SortingItems), IsEnabledBinding = nameof(HasSource), Style = "SortingFieldsSortingCheckedListStyle")]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.Sorting), Description = nameof(Properties.DisplayResources.SortingDesc), GroupName = nameof(Properties.DisplayResources.Source), Order = 3)]
        public ObservableCollection<SortingItem> SortingSelectedItems => Model.SortingFields.ToObservable( f => new SortingItem( f ), item => (SortingEntityField)item.Data );

        [GUITreeViewModelComboBox(IsEnabledBinding = nameof(HasSource), ItemsSourceBinding = nameof(ValueMembers))]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ValueMember), GroupName = nameof(Properties.DisplayResources.Source), Order = 4)]
        public TreeItemKey ValueMember
        {
            // Reads the key of the stored entity field; the setter turns a key back into a field
            // through ResolveEntityField.
            get => Model.ValueMember.GetTreeKey();
            set
            {
                if( ValueMember == value )
                    return;

                // Without a source, or when no field of the current data source has this key, the
                // model member becomes null; a key left over from a previous source resolves to
                // null.
                Model.ValueMember = ResolveEntityField( value );
                OnPropertyChanged( nameof(ValueMember) );
            }
        }

        [GUITreeViewModelComboBox(IsEnabledBinding = nameof(HasSource), ItemsSourceBinding = nameof(DisplayMembers))]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.DisplayMember), GroupName = nameof(Properties.DisplayResources.Source), Order = 5)]
        public TreeItemKey DisplayMember
        {
            get => Model.DisplayMember.GetTreeKey();
            set
            {
                if( DisplayMember == value )
                    return;

                // Resolved the same way as ValueMember, but its candidate list, DisplayMembers, is
                // not filtered by data type, so any field of the source can be chosen.
                Model.DisplayMember = ResolveEntityField( value );
                OnPropertyChanged( nameof(DisplayMember) );
            }
        }

        /// <summary>
        /// Enabled only while a source filter exists; the filter setter resets this value to false
        /// when the filter is cleared.
        /// </summary>
        [GUICheckBox(IsEnabledBinding = nameof(HasSourceFilter))]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.AlwaysShowOriginValue), Description = nameof(Properties.DisplayResources.AlwaysShowOriginValueDesc), GroupName = nameof(Properties.DisplayResources.Source), Order = 6)]
        public bool AlwaysShowOriginValue
        {
            get => Model.AlwaysShowOriginValue;
            set
            {
                Model.AlwaysShowOriginValue = value;
                OnPropertyChanged( nameof(AlwaysShowOriginValue) );
            }
        }

        /// <summary>
        /// The clear button lets the user remove the wizard selection; the resulting key is still
        /// passed to ResolveWizard.
        /// </summary>
        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(Wizards), ClearSelectionButtonVisible= true)]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBoxNewItemWizard), Description = nameof(Properties.DisplayResources.ComboBoxNewItemWizardDesc), GroupName = nameof(Properties.DisplayResources.Source), Order = 7)]
        public TreeItemKey NewItemWizardKey
        {
            get => Model.NewItemWizard.GetTreeKey();
            set
            {
                // Resolved before the comparison because the model stores the wizard object, not
                // its key.
                var item = Parent.Properties.ResolveWizard( value );

                if( Model.NewItemWizard == item )
                    return;

                Model.NewItemWizard = item;
                OnPropertyChanged( nameof(NewItemWizardKey) );
            }
        }

        [Browsable(false)]
        public IEnumerable<ITreeItemViewModel> Wizards => Parent.Properties.Wizards;

        #endregion

        #region Search bindings

        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBoxIsSearch), Description = nameof(Properties.DisplayResources.ComboBoxIsSearchDesc), GroupName = nameof(Properties.DisplayResources.Search), Order = 10)]
        public bool IsSearchControl
        {
            // Reports false while no display member is chosen, even if the model flag is true.
            get => DisplayMember != null && Model.IsSearchControl;
            set
            {
                // Without a display member the value is ignored and the model stays unchanged.
                if( DisplayMember == null )
                    return;

                Model.IsSearchControl = value;
            }
        }

        /// <summary>
        /// TimerCount, CharCount and Top hand any int straight to the model and raise their own
        /// change notification; no range check is applied here.
        /// </summary>
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBoxTimerCount), Description = nameof(Properties.DisplayResources.ComboBoxTimerCountDesc), GroupName = nameof(Properties.DisplayResources.Search), Order = 11)]
        public int TimerCount
        {
            get => Model.TimerCount;
            set
            {
                Model.TimerCount = value;
                OnPropertyChanged( nameof(TimerCount) );
            }
        }

        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBoxCharCount), Description = nameof(Properties.DisplayResources.ComboBoxCharCountDesc), GroupName = nameof(Properties.DisplayResources.Search), Order = 12)]
        public int CharCount
        {
            get => Model.CharCount;
            set
            {
                Model.CharCount = value;
                OnPropertyChanged( nameof(CharCount) );
            }
        }

        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBoxTop), Description = nameof(Properties.DisplayResources.ComboBoxTopDesc), GroupName = nameof(Properties.DisplayResources.Search), Order = 13)]
        public int Top
        {
            get => Model.Top;
            set
            {
                Model.Top = value;
                OnPropertyChanged( nameof(Top) );
            }
        }

       

        #endregion

        #region Helpers

        /// <summary>
        /// Hidden from the editor; it is changed through DataSourceKey.
        /// </summary>
        [Browsable( false )]
        public IDataSource Source
        {
            get => Model.Source;
            set
            {
                // Without this guard, re-selecting the same source would wipe the sorting fields
                // and overwrite the chosen value and display members.
                if( Equals( Model.Source, value ) )
                    return;

                Model.Source = value;
                // Runs after Model.Source is assigned because ValueMembers and DisplayMembers read
                // the new source.
                RecalcDefaultMembers();
                // Sorting fields refer to the previous entity's fields, so they are dropped.
                Model.SortingFields.Clear();

                OnPropertyChanged( nameof(Source) );
                // All of these are computed from Source, so bound editors refresh only through
                // this notification.
                OnPropertiesChanged( "HasSource", "ValueMembers", "DisplayMembers", "SortingItems", "SortingSelectedItems" );
            }
        }

        /// <summary>
        /// Shares the enabling rule of AlwaysShowOriginValue and is active only while a source
        /// filter exists.
        /// </summary>
        [GUICheckBox(IsEnabledBinding = nameof(HasSourceFilter))]
        [Display(ResourceType = typeof(Properties.DisplayResources), Name = nameof(Properties.DisplayResources.ComboBox_UseFullEntity), Description = nameof(Properties.DisplayResources.ComboBox_UseFullEntityDesc), GroupName = nameof(Properties.DisplayResources.Source), Order = 6)]
        public bool UseFullEntity
        {
            get => Model.UseFullEntity;
            set
            {
                Model.UseFullEntity = value;
                OnPropertyChanged( nameof(UseFullEntity) );
            }
        }

        /// <summary>
        /// Looked up from DataSourceKey on every read, so it follows Source; ValueMembers and
        /// ResolveEntityField repeat that lookup each time they use it.
        /// </summary>
        [Browsable(false)]
        public Data.ViewModels.IDataSourceViewModel DataSource => Parent.Properties.ResolveDataSourceViewModel( DataSourceKey );

        [Browsable(false)]
        public bool HasSource => Source != null;

        /// <summary>
        /// False without a source, even if the model reports a filter.
        /// </summary>
        [Browsable(false)]
        public bool HasSourceFilter => HasSource && Model.HasSourceFilter;

        [Browsable( false )]
        public IEnumerable<Data.ViewModels.IEntityFieldViewModel> ValueMembers
        {
            get
            {
                if( !HasSource )
                    return Array.Empty<Data.ViewModels.IEntityFieldViewModel>();

                // Without a bound member there is no type to match against, so no value members
                // are offered.
                if( BindingMember?.Member == null )
                    return Array.Empty<Data.ViewModels.IEntityFieldViewModel>();


                DataTypeHandle dataType = BindingMember.Member.GetDataType( TypesManager );

                // Keeps only the data source fields whose type TypesManager reports as assignable
                // to the bound member's type, so the chosen value field fits the member.
                return DataSource.GetFields().Where( f => TypesManager.IsAssignableFrom( dataType, f.Model.GetDataType( TypesManager ), true, false ) ).ToList();
            }
        }

        [Browsable( false )]
        public IEnumerable<Data.ViewModels.IEntityFieldViewModel> DisplayMembers => !HasSource ? Array.Empty<Data.ViewModels.IEntityFieldViewModel>() : DataSource.GetFields();

        



        /// <summary>
        /// For each field of the source entity, an already selected SortingEntityField is reused so
        /// its settings are kept, otherwise a new one is made; without a source this yields null,
        /// not an empty sequence.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<SortingItem> SortingItems => HasSource ? Source.Entity.Fields.Select( f => new SortingItem(GetSortingEntityField(f)) ) : default;

        private SortingEntityField GetSortingEntityField(IEntityField f)
        {
            // Rebuilds SortingSelectedItems on each call and scans it, so building SortingItems
            // costs one scan per entity field.
            SortingEntityField field = SortingSelectedItems.Select( item => (SortingEntityField)item.Data ).FirstOrDefault( item => Equals( item.Field, f ) );
            if( field == null )
                field = new SortingEntityField { Field = f };
            return field;
        }

        /// <summary>
        /// Example: if the entity key has one field Id that is among the type-compatible value
        /// members and a field is called Name, ValueMember becomes Id's key and DisplayMember
        /// Name's key; with no source both become null.
        /// </summary>
        private void RecalcDefaultMembers()
        {
            TreeItemKey valueMember = null;
            TreeItemKey displayMember = null;

            if( Source != null )
            {
                // The join keeps value-member candidates whose tree key matches a key field of the
                // entity, in ValueMembers order; the first match wins, and null results when no
                // key field is type-compatible.
                valueMember = ValueMembers.Join( Source.Entity.Key.Fields, field => field.TreeKey, field => field.TreeKey, ( field, _ ) => field.TreeKey )
                    .FirstOrDefault();

                // Picks the first field whose name is exactly Name; GetTreeKey is then called on
                // the FirstOrDefault result, which is null when no such field exists.
                displayMember = DisplayMembers.FirstOrDefault( field => field.Properties.Name == "Name" ).GetTreeKey();
            }

            // Assigned through the properties so the keys are resolved to entity fields and change
            // notifications are raised.
            ValueMember = valueMember;
            DisplayMember = displayMember;
        }

        private IEntityField ResolveEntityField( TreeItemKey value )
        {
            if( !HasSource )
                return null;

            // Matches the key against the data source's field view models and returns the
            // underlying entity field, or null when nothing matches.
            return DataSource.GetFields().FirstOrDefault( f => f.TreeKey == value )?.Model;
        }

        #endregion

    }
}
