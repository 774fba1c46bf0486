/*
 * Keeps a GridModel preview in step with a details screen block. The constructor sizes the grid
 * from the block's column and row counts and builds controls for each property child. It
 * subscribes to the block's child collection and to each child's properties object. Added, removed
 * or reset children add or remove their controls and subscriptions. Moved children are given new
 * row numbers under the standard layout. Toggling LabelOnTop on a property replaces its controls
 * and keeps the selection. Each grid control is given a factory that builds its WPF element, bound
 * to the property's appearance settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Controls;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks.Presentation
{
    /// <summary>
    /// 	<para>Contains a ViewModel of a Details Screen Presentation.</para>
    /// </summary>
    public sealed class DetailsScreenBlockPresentationViewModel : NotifyObject
    {
        #region Fields
        /// <summary>
        /// The block whose Children collection drives the grid; this object subscribes to that
        /// collection in the constructor.
        /// </summary>
        private readonly DetailsScreenBlockViewModel _block;
        bool _isVisible = true;
        #endregion

        #region Constructor
        /// <summary>
        /// <para>Constructs a new instance of <see cref="DetailsScreenBlockPresentationViewModel"/>.</para>
        /// </summary>
        /// <param name="block">
        /// <para> The <see cref="DetailsScreenBlockViewModel"/> to display.</para>
        /// </param>
        public DetailsScreenBlockPresentationViewModel(DetailsScreenBlockViewModel block)
        {
            _block = block;
            // Subscribing before the initial controls are built means children added from this
            // point on are also turned into controls.
            _block.Children.CollectionChanged += Children_CollectionChanged;
            // GridModel has to exist before AddControlsToModel runs, because that method adds the
            // controls to it.
            GridModel = CreateGridModel(_block);
            AddControlsToModel();
            ShowGrid = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// <para> Gets the <see cref="DetailsScreenBlockViewModel"/> used to create the presentation.</para>
        /// </summary>
        public DetailsScreenBlockViewModel Block => _block;

        /// <summary>
        /// <para> Gets the children of the screen block as a <see cref="IEnumerable{T}"/> of <see cref="DetailsScreenBlockPropertyViewModel"/>.</para>
        /// </summary>
        IEnumerable<DetailsScreenBlockPropertyViewModel> Children => Block.Children.OfType<DetailsScreenBlockPropertyViewModel>();

        /// <summary>
        /// <para>Gets the <see cref="GridModel"/> used to display the screen.</para>
        /// </summary>
        public GridModel GridModel { get; }

        /// <summary>
        /// <para>Gets and sets whether this view is visible or not.</para>
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        IEnumerable<IGridControl> _selectedControls;
        public IEnumerable<IGridControl> SelectedControls
        {
            get => _selectedControls;
            set
            {
                // Property_PropertyChanged also assigns this property, so that the selection moves
                // to rebuilt controls. The assignment raises a change notification for
                // SelectedControls.
                _selectedControls = value;

                DetailsGridControl selectedControl = _selectedControls?.Cast<DetailsGridControl>().FirstOrDefault();
                OnPropertyChanged(nameof(SelectedControls));
            }
        }

        /// <summary>
        /// Starts false, and the constructor sets it to false again, which also raises the change
        /// notification.
        /// </summary>
        private bool _showGrid = false;
        public bool ShowGrid
        {
            get => _showGrid;
            set
            {
                _showGrid = value;
                OnPropertyChanged(nameof(ShowGrid));
            }
        }
        #endregion

        public void UpdateSelectedObject()
        {
        }

        /// <summary>
        /// The column and row counts are read once, when the presentation is created.
        /// </summary>
        private static GridModel CreateGridModel(DetailsScreenBlockViewModel block)
        {
            return new GridModel(block.Properties.Columns, block.Properties.Rows);
        }

        /// <summary>
        /// Each property is subscribed once. It then gives one control when LabelOnTop is set, or
        /// otherwise a label and control pair.
        /// </summary>
        private void AddControlsToModel()
        {
            foreach (DetailsScreenBlockPropertyViewModel property in Children)
            {
                property.Properties.PropertyChanged += Property_PropertyChanged;
            }

            foreach (DetailsGridControl control in Children.SelectMany(CreateControls))
            {
                GridModel.AddControl(control);
            }
        }

        /// <summary>
        /// Keeps controls and subscriptions matched to the block's children, one case per
        /// collection action.
        /// </summary>
        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Cast requires every added item to be a DetailsScreenBlockPropertyViewModel;
                    // an item of any other type throws InvalidCastException.
                    foreach (DetailsScreenBlockPropertyViewModel property in e.NewItems.Cast<DetailsScreenBlockPropertyViewModel>())
                    {
                        AddControls(property);
                        property.Properties.PropertyChanged += Property_PropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // The ToArray snapshot lets controls be removed while looping. A label and
                    // control pair removes the same handler twice; the second removal finds
                    // nothing and has no effect.
                    foreach (DetailsGridControl control in GridModel.Controls.Cast<DetailsGridControl>().ToArray())
                    {
                        GridModel.RemoveControl(control);
                        // Unsubscribes from the Properties object of the control's view model,
                        // where subscriptions are made.
                        control.Property.Properties.PropertyChanged -= Property_PropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Controls are matched to the removed properties by reference, so each removed
                    // property takes away zero, one or two controls.
                    foreach (DetailsGridControl control in
                        e.OldItems.Cast<DetailsScreenBlockPropertyViewModel>()
                         .SelectMany(property => GridModel.Controls.Cast<DetailsGridControl>().Where(c => ReferenceEquals(c.Property, property))).ToArray())
                    {
                        GridModel.RemoveControl(control);
                        control.Property.Properties.PropertyChanged -= Property_PropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Fix row position
                    if (Block.Properties.HasStandardLayout)
                    {
                        int index = 0;
                        foreach (DetailsScreenBlockPropertyViewModel property in Children)
                        {
                            property.Properties.SetRow(index++);
                        }
                    }
                    break;
                default:
                    // Any action not handled above throws, including Replace.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only changes to LabelOnTop matter here; the sender has to be a
        /// DetailsScreenBlockPropertyProperties.
        /// </summary>
        private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var property = ((DetailsScreenBlockPropertyProperties)sender).ViewModel;
            if (e.PropertyName == nameof(DetailsScreenBlockPropertyProperties.LabelOnTop))
            {
                // All of the property's current controls are collected and removed together, then
                // rebuilt to match the new LabelOnTop value.
                DetailsGridControl[] toRemove = GridModel.Controls.Cast<DetailsGridControl>().Where(c => ReferenceEquals(c.Property, property)).ToArray();

                // The comparison with true treats a null SelectedControls as nothing selected.
                bool addNewSelection = SelectedControls?.Any(c => toRemove.Contains(c)) == true;

                GridModel.RemoveControl(toRemove.Cast<IGridControl>().ToArray());
                DetailsGridControl[] added = AddControls(property).ToArray();

                if (addNewSelection)
                {
                    // If any old control was selected, every new control becomes selected. For
                    // example, a selected label from a pair becomes the single stacked control
                    // when LabelOnTop is turned on.
                    SelectedControls = added;
                }
            }
        }

        private IEnumerable<DetailsGridControl> AddControls(DetailsScreenBlockPropertyViewModel property)
        {
            // CreateControls makes new objects and a new group Guid each time it is enumerated.
            // The list makes sure the controls added to the grid are the same instances returned.
            var addedControls = CreateControls(property).ToList();
            foreach (DetailsGridControl control in addedControls)
            {
                GridModel.AddControl(control);
            }
            return addedControls;
        }

        /// <summary>
        /// Appearance must be the appearance type that matches LabelOnTop, otherwise the cast
        /// throws. LabelOnTop gives one stacked control. Otherwise two controls share a new Group
        /// Guid, each placed at its own appearance Grid.
        /// </summary>
        private static IEnumerable<DetailsGridControl> CreateControls(DetailsScreenBlockPropertyViewModel property)
        {
            if (property.Properties.LabelOnTop)
            {
                var labelOnTopAppearance = (DetailsControlLabelOnTopAppearanceProperties)property.Properties.Appearance;
                yield return new DetailsGridControl(property, labelOnTopAppearance.Grid, () => CreateStackPanel(property));
                yield break;
            }

            Guid group = Guid.NewGuid();

            // Create label and control as separate controls.
            var appearance = (DetailsControlLabelStandAloneAppearanceProperties)property.Properties.Appearance;
            yield return new DetailsGridControl(property, appearance.Label.Grid, CreatePropertyLabel) { Group = group };
            yield return new DetailsGridControl(property, appearance.Control.Grid, () => CreatePropertyControl(property)) { Group = group };
        }

        /// <summary>
        /// The label sits above the editor control, and the panel's DataContext is set to the
        /// property.
        /// </summary>
        private static StackPanel CreateStackPanel(DetailsScreenBlockPropertyViewModel property)
        {
            return new StackPanel
            {
                Orientation = Orientation.Vertical,
                DataContext = property,
                Children =
                {
                    CreatePropertyLabel(),
                    CreatePropertyControl(property)
                }
            };
        }

        /// <summary>
        /// Text, margin and padding are bound to paths under Property.Properties, which are
        /// resolved against the DataContext the label inherits.
        /// </summary>
        private static TextBlock CreatePropertyLabel()
        {
            var label = new TextBlock();
            label.SetBinding(TextBlock.TextProperty, new Binding("Property.Properties.DisplayName"));
            SetElementBinding(label, "Property.Properties.Appearance.Label.");
            return label;
        }

        private static FrameworkElement CreatePropertyControl(DetailsScreenBlockPropertyViewModel property)
        {
            Control control;
            // A missing EntityProperty compares as null, so it also gets the read-only TextBox and
            // not the CheckBox.
            if (property.Model.EntityProperty?.DataTypeKey == DataTypeGuids.Bool)
            {
                control = new CheckBox { IsChecked = true };
            }
            else
            {
                control = new TextBox { IsReadOnly = true };
            }

            // Stretching both ways lets the control fill the grid cell it is placed in.
            control.HorizontalAlignment = HorizontalAlignment.Stretch;
            control.VerticalAlignment = VerticalAlignment.Stretch;
            SetElementBinding(control, "Property.Properties.Appearance.Control.");
            return control;
        }

        /// <summary>
        /// For example, the prefix "Property.Properties.Appearance.Control." binds Margin to
        /// "Property.Properties.Appearance.Control.Margin.Thickness". Both values go through the
        /// ThicknessData converter.
        /// </summary>
        private static void SetElementBinding(FrameworkElement element, string pathPrefix = "")
        {
            element.SetBinding(FrameworkElement.MarginProperty, new Binding(pathPrefix+ "Margin.Thickness") { Converter = ThicknessDataToThicknessConverter.Instance });
            element.SetBinding(Control.PaddingProperty, new Binding(pathPrefix+ "Padding.Thickness") { Converter = ThicknessDataToThicknessConverter.Instance });
        }
    }
}
