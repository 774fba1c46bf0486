/*
 * Exposes a value formatting model to a property editor. Display name, description and format pass
 * straight through to the model. The supported and default data types are shown as two
 * checked-list combo boxes of primitive data type descriptors. Both lists are observable
 * collections rebuilt from the model's handle lists after the view model is initialised, each
 * mapping a stored handle to the descriptor in DataTypes with an equal Handle. The default list
 * takes SupportedDataTypes as its items source, and any change to the supported list rebuilds the
 * default list and drops every default that is no longer supported.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.EditorAttributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Formatting
{
    public class ValueFormattingProperties : BaseProperties<ValueFormatting, ValueFormattingViewModel>
    {
        /// <summary>
        /// Backing collection for SupportedDataTypes; each refresh replaces it as a whole and moves
        /// the change handler to the new instance.
        /// </summary>
        private ObservableCollection<DataTypeDescriptor> _dataTypes;
        private ObservableCollection<DataTypeDescriptor> _defaultForDataTypes;

        [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", GroupName = "Basic", Order = 5)]
        public string DisplayName
        {
            get => Model.DisplayName;
            set
            {
                Model.DisplayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "Description", GroupName = "Basic", Order = 6)]
        public string Description
        {
            get => Model.Description;
            set
            {
                Model.Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "Format", GroupName = "Basic", Order = 7)]
        public string Format
        {
            get => Model.Format;
            set
            {
                Model.Format = value;
                OnPropertyChanged(nameof(Format));
            }
        }

        [GUICheckedListComboBox(ItemsSourceBinding = "DataTypes", IsEnabledBinding = nameof(EditDataTypes), Style = "DataTypeDescriptorCheckedListStyle")]
        [Display(ResourceType = typeof(DisplayResources), Name = "SupportedDataTypes", Description = nameof(DisplayResources.SupportedDataTypesDesc), GroupName = "Basic", Order = 8)]
        public ObservableCollection<DataTypeDescriptor> SupportedDataTypes
        {
            get => _dataTypes;
            set
            {
                _dataTypes = value;
                OnPropertyChanged(nameof(SupportedDataTypes));
            }
        }

        [GUICheckedListComboBox(ItemsSourceBinding = "SupportedDataTypes", IsEnabledBinding = nameof(EditDataTypes), Style = "DataTypeDescriptorCheckedListStyle")]
        [Display(ResourceType = typeof(DisplayResources), Name = "DefaultForDataTypes", Description = nameof(DisplayResources.DefaultForDataTypesDesc), GroupName = "Basic", Order = 9)]
        public ObservableCollection<DataTypeDescriptor> DefaultForDataTypes
        {
            get => _defaultForDataTypes;
            set
            {
                _defaultForDataTypes = value;
                OnPropertyChanged(nameof(DefaultForDataTypes));
            }
        }

        /// <summary>
        /// Always true, so both combo boxes bound to it stay enabled.
        /// </summary>
        [Browsable(false)]
        public bool EditDataTypes => true;

        [Browsable(false)]
        public IEnumerable<DataTypeDescriptor> DataTypes => TypesCollectionManager.GetSingle(DataTypeClasses.Primitive);

        protected override void AfterViewModelInitialization()
        {
            // Supported types are refreshed first because the default refresh reads and re-assigns
            // SupportedDataTypes.
            RefreshSupportedDataTypesProperty();
            RefreshDefaultForDataTypesProperty();
        }

        public void RefreshSupportedDataTypesProperty()
        {
            if (SupportedDataTypes != null)
            {
                // Detached from the old collection so that it no longer triggers rebuilds once
                // replaced.
                SupportedDataTypes.CollectionChanged -= SupportedDataTypes_CollectionChanged;
            }

            var types = DataTypes.ToArray();
            // Each handle in the model is matched to a descriptor by Handle, and First throws
            // InvalidOperationException if a stored handle has no primitive descriptor. The second
            // lambda maps a descriptor back to its handle.
            ObservableCollection<DataTypeDescriptor> supported = Model.SupportedDataTypes.ToObservable(h => types.First(d => d.Handle.Equals(h)), descriptor => descriptor.Handle);
            supported.CollectionChanged += SupportedDataTypes_CollectionChanged;

            // Re-fresh Data Types
            OnPropertiesChanged(nameof(DataTypes));
            SupportedDataTypes = supported;
        }

        private void RefreshDefaultForDataTypesProperty()
        {
            if (DefaultForDataTypes != null)
            {
                DefaultForDataTypes.CollectionChanged -= DefaultForDataTypes_CollectionChanged;
            }

            var types = DataTypes.ToArray();
            ObservableCollection<DataTypeDescriptor> defaultFor = Model.DefaultForDataTypes.ToObservable(h => types.First(d => d.Handle.Equals(h)), descriptor => descriptor.Handle);
            defaultFor.CollectionChanged += DefaultForDataTypes_CollectionChanged;

            // Setting DefaultForDataTypes and then SupportedDataTypes to null and back raises
            // change notifications for both. The default combo box, whose items source is
            // SupportedDataTypes, therefore re-reads its items before the new default selection is
            // assigned.
            DefaultForDataTypes = null;
            var supportedValue = SupportedDataTypes;
            SupportedDataTypes = null;
            SupportedDataTypes = supportedValue;

            // Default For Data Types
            DefaultForDataTypes = defaultFor;
        }

        private void SupportedDataTypes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshDefaultForDataTypesProperty();

            // Example: with supported {A, B} and defaults {B}, removing B from the supported list
            // leaves defaults {} after this loop. ToArray takes a snapshot so items can be removed
            // while iterating, and each removal raises a CollectionChanged whose handler does
            // nothing.
            foreach (DataTypeDescriptor t in DefaultForDataTypes.Where(t => !SupportedDataTypes.Contains(t)).ToArray())
            {
                DefaultForDataTypes.Remove(t);
            }
        }

        /// <summary>
        /// Attached to each rebuilt default collection but takes no action, so edits to the
        /// defaults never cascade back into the supported list.
        /// </summary>
        private void DefaultForDataTypes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Do nothing special
        }
    }
}
