/*
 * Wraps the details screen block model and its field appearances in editable objects. Each setter
 * writes straight back to the model and raises a change notification. A details block lays its
 * fields out on a grid of columns and rows. Each field uses one of two appearances: label-on-top,
 * which is a single grid placement, or stand-alone, which gives the label and the control their
 * own placements. Turning HasCustomLayout off rebuilds the standard grid and tells every field
 * view model its row. Toggling a field's LabelOnTop swaps its appearance object, carrying over
 * position and margins and adjusting that row's height.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Common.Data;
using SolveLix.ViewModels;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Exposes the margin and padding of a ControlAppearance as editable thickness objects. Each
    /// later edit to either one is written back to the wrapped appearance through the handlers
    /// attached in the constructor.
    /// </summary>
    public class DetailsControlAppearanceProperties : NotifyObject,IControlAppearanceProperties
    {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ControlAppearance _appearance;

        public DetailsControlAppearanceProperties(ControlAppearance appearance)
        {
            _appearance = appearance;

            // The thickness is filled from the model before its handler is attached, so any
            // notification raised while filling does not write back into the model.
            Margin = new ThicknessProperties();
            Margin.FromThickness(appearance.Margin);
            Margin.PropertyChanged += (_, _) => _appearance.Margin = Margin.ToThickness();

            Padding = new ThicknessProperties();
            Padding.FromThickness(appearance.Padding);
            Padding.PropertyChanged += (_, _) => _appearance.Padding = Padding.ToThickness();
        }

        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.Margin), GroupName = "Basic")]
        public ThicknessProperties Margin { get; private set; }

        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.Padding), GroupName = "Basic")]
        public ThicknessProperties Padding { get; private set; }

        /// <summary>
        /// After this call both objects hold the same ThicknessProperties instances. No handlers
        /// are attached here and no change notification is raised.
        /// </summary>
        public void Copy(DetailsControlAppearanceProperties original)
        {
            Margin = original.Margin;
            Padding = original.Padding;
        }

        /// <summary>
        /// An empty string replaces the default type-name text wherever this object is turned into
        /// a string.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Label-on-top appearance. The base class holds the single grid placement (value.Grid)
    /// together with the appearance of the whole value. Label and Control wrap the separate label
    /// and control appearances, which carry only margin and padding.
    /// </summary>
    public sealed class DetailsControlLabelOnTopAppearanceProperties : GridDetailsControlAppearanceProperties, IDetailsControlAppearanceProperties
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ControlLabelOnTopAppearance _value;

        public DetailsControlLabelOnTopAppearanceProperties(ControlLabelOnTopAppearance value) : base(value.Grid, value)
        {
            _value = value;

            Label = new DetailsControlAppearanceProperties(_value.Label);
            Control = new DetailsControlAppearanceProperties(_value.Control);
        }

        [Browsable(false)] 
        public ControlLabelOnTopAppearance Value => _value;

        /// <summary>
        /// The explicit interface members let callers that work through
        /// IDetailsControlAppearanceProperties reach the typed model and sub-objects without
        /// knowing which appearance kind they hold.
        /// </summary>
        IDetailsControlAppearance IDetailsControlAppearanceProperties.Value => Value;

        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.DetailsLabelAppearance),
            GroupName = "Basic")]
        public DetailsControlAppearanceProperties Label { get; private set; }

        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.DetailsControlAppearance),
            GroupName = "Basic")]
        public DetailsControlAppearanceProperties Control { get; private set; }

        IControlAppearanceProperties IDetailsControlAppearanceProperties.Label => Label;

        IControlAppearanceProperties IDetailsControlAppearanceProperties.Control => Control;
    }

    /// <summary>
    /// Stand-alone appearance. The label and the control each get their own grid placement plus
    /// margin and padding, so they can sit in different cells.
    /// </summary>
    public sealed class DetailsControlLabelStandAloneAppearanceProperties : NotifyObject, IDetailsControlAppearanceProperties
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ControlLabelStandAloneAppearance _value;

        public DetailsControlLabelStandAloneAppearanceProperties(ControlLabelStandAloneAppearance value)
        {
            _value = value;

            Label = new GridDetailsControlAppearanceProperties(value.Label.Grid, value.Label);
            Control = new GridDetailsControlAppearanceProperties(value.Control.Grid, value.Control);
        }

        [Browsable(false)]
        public ControlLabelStandAloneAppearance Value => _value;

        IDetailsControlAppearance IDetailsControlAppearanceProperties.Value => Value;
        
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DetailsLabelAppearance), GroupName = "Basic")]
        public GridDetailsControlAppearanceProperties Label { get; private set; }

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DetailsControlAppearance), GroupName = "Basic")]
        public GridDetailsControlAppearanceProperties Control { get; private set; }

        IControlAppearanceProperties IDetailsControlAppearanceProperties.Label => Label;

        IControlAppearanceProperties IDetailsControlAppearanceProperties.Control => Control;
    }

    /// <summary>
    /// Editable properties of a details block. Columns and Rows mirror the model's dimension lists,
    /// and HasCustomLayout decides whether they may be edited or are reset to the standard layout.
    /// </summary>
    public sealed class DetailsScreenBlockProperties : ScreenBlockWithFieldsProperties<DetailsScreenBlock,
            DetailsScreenBlockViewModel>
    {
        /// <summary>
        /// Pixel height of each standard row. It is also restored to a row when a field there
        /// leaves label-on-top mode.
        /// </summary>
        internal const int StandardRowHeight = 27;        

        #region ScreenBlockProperties

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.HasCustomLayout), GroupName = "Basic")]
        public bool HasCustomLayout
        {
            get => Model.HasCustomLayout;
            set
            {
                // Returning early on an unchanged value avoids a needless layout reset and
                // duplicate notifications.
                if (Model.HasCustomLayout == value)
                {
                    return;
                }

                Model.HasCustomLayout = value;

                // Switching back to standard layout discards the custom columns, rows and
                // positions. Switching to custom keeps the current layout as the starting point.
                if (!Model.HasCustomLayout)
                {
                    RestoreStandardLayout();
                }

                OnPropertyChanged(nameof(HasCustomLayout));
                // HasStandardLayout is derived from this value, so it is notified as well.
                OnPropertyChanged(nameof(HasStandardLayout));
            }
        }

        [GUITextBox]
        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.CustomKey),
            Description = nameof(DisplayResources.CustomKeyDesc), GroupName = "Basic")]
        public string CustomKey
        {
            get => Model.CustomKey;
            set
            {
                Model.CustomKey = value;
                OnPropertyChanged(nameof(CustomKey));
            }
        }

        [GUICheckBox]
        [Display(Name = "Inline Edit", Description = "Enable inline editing in generated runtime details.",
            GroupName = "Basic")]
        public bool HasInlineEdit
        {
            get => Model.HasInlineEdit;
            set
            {
                Model.HasInlineEdit = value;
                OnPropertyChanged(nameof(HasInlineEdit));
            }
        }

        private ObservableCollection<DimensionProperties> _columns;

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Columns), GroupName = "Basic")]
        [GUICollectionEditor(IsEnabledBinding = nameof(HasCustomLayout))]
        public ObservableCollection<DimensionProperties> Columns
        {
            get
            {
                // The collection is built on first access from Model.Columns, using one function
                // that wraps each model dimension and one that returns the wrapped Dimension.
                // Later calls return the same collection.
                return _columns ?? (_columns = Model.Columns.ToObservable
                           (
                               d => new DimensionProperties(d),
                               dp => dp.Dimension
                           ));
            }
        }

        private ObservableCollection<DimensionProperties> _rows;

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Rows), GroupName = "Basic")]
        [GUICollectionEditor(IsEnabledBinding = nameof(HasCustomLayout))]
        public ObservableCollection<DimensionProperties> Rows
        {
            get
            {
                // Built the same way as Columns, from Model.Rows.
                return _rows ?? (_rows = Model.Rows.ToObservable
                           (
                               d => new DimensionProperties(d),
                               dp => dp.Dimension
                           ));
            }
        }

        [Browsable(false)]
        public bool HasStandardLayout => !HasCustomLayout;

        /// <summary>
        /// The standard layout has a fixed 170-pixel first column and a star-sized second column,
        /// plus one row per model property. Extra rows are removed from the end and missing rows
        /// are added at StandardRowHeight pixels. Rows that are kept retain their current values.
        /// Example: 3 properties and 5 rows leave rows 0 to 2, while 3 properties and no rows add
        /// three 27-pixel rows.
        /// </summary>
        private void RestoreStandardLayout()
        {
            while (Columns.Count > 2)
            {
                Columns.RemoveAt(Columns.Count - 1);
            }

            while (Columns.Count < 2)
            {
                Columns.Add(new DimensionProperties());
            }

            Columns[0].Value = 170;
            Columns[0].Unit = DimensionUnit.Pixel;
            Columns[1].Value = 100;
            Columns[1].Unit = DimensionUnit.Star;

            while (Rows.Count > Model.Properties.Count)
            {
                Rows.RemoveAt(Rows.Count - 1);
            }

            while (Rows.Count < Model.Properties.Count)
            {
                Rows.Add(new DimensionProperties
                {
                    Value = StandardRowHeight,
                    Unit = DimensionUnit.Pixel
                });
            }

            // Rows are handed out in the order of the view model's children. The i-th details
            // field view model goes to row i.
            DetailsScreenBlockPropertyViewModel[] viewModels = ViewModel.Children.OfType<DetailsScreenBlockPropertyViewModel>().ToArray();

            for (int i = 0; i < viewModels.Length; i++)
            {
                viewModels[i].Properties.RestoreStandardLayout(i);
            }
        }

        #endregion
    }

    public sealed class DetailsScreenBlockPropertyProperties : ScreenBlockPropertyProperties
        <
            DetailsScreenBlockProperty,
            DetailsScreenBlockPropertyViewModel
        >
    {
        /// <summary>
        /// These are the two default left margins of a field's control. ChangeAppearance swaps
        /// between them only when the margin still equals the other default, so a margin the user
        /// set by hand is kept.
        /// </summary>
        public const double DefaultMargin = 3;
        public const double ControlMarginLeftLabelOnTop = 15;
        
        #region ScreenBlockPropertyProperties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDetailsControlAppearanceProperties _appearance;

        /// <summary>
        /// Builds a fresh appearance model of the requested kind. In standard layout, label-on-top
        /// spans both columns at row 0, while stand-alone puts the label in column 0 and the
        /// control in column 1 and leaves the rows at their model defaults.
        /// </summary>
        private static IDetailsControlAppearance CreateApperance(bool labelOnTop, bool standardLayout)
        {
            if (labelOnTop)
            {
                var controlLabelOnTopAppearance = new ControlLabelOnTopAppearance();
                if (standardLayout)
                {
                    controlLabelOnTopAppearance.Grid.Column = 0;
                    controlLabelOnTopAppearance.Grid.ColumnSpan = 2;
                    controlLabelOnTopAppearance.Grid.Row = 0;
                    controlLabelOnTopAppearance.Grid.RowSpan = 1;
                }
                return controlLabelOnTopAppearance;
            }

            var controlLabelStandAloneAppearance = new ControlLabelStandAloneAppearance();
            if (standardLayout)
            {
                controlLabelStandAloneAppearance.Label.Grid.Column = 0;
                controlLabelStandAloneAppearance.Control.Grid.Column = 1;
            }

            return controlLabelStandAloneAppearance;
        }

        /// <summary>
        /// Any appearance that is not label-on-top is cast to stand-alone, so any other
        /// implementation throws InvalidCastException here.
        /// </summary>
        private static IDetailsControlAppearanceProperties CreateAppearanceProperties(IDetailsControlAppearance appearance)
        {
            if (appearance is ControlLabelOnTopAppearance labelOnTopAppearance)
            {
                return new DetailsControlLabelOnTopAppearanceProperties(labelOnTopAppearance);
            }

            return new DetailsControlLabelStandAloneAppearanceProperties((ControlLabelStandAloneAppearance)appearance);
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.LabelOnTop), GroupName = "Basic")]
        public bool LabelOnTop
        {
            get => Model.LabelOnTop;
            set
            {
                if (Model.LabelOnTop == value)
                {
                    return;
                }

                // The model flag must flip before ChangeAppearance, which reads LabelOnTop to pick
                // the new kind and casts the current appearance to the opposite one.
                Model.LabelOnTop = value;
                ChangeAppearance();
                OnPropertyChanged(nameof(LabelOnTop));
            }
        }

        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.LineCount), GroupName = "Basic")]
        public int LineCount
        {
            get
            {
                // A stored zero is reported as one and written back into the model, so this getter
                // can change the model.
                if (Model.LineCount == 0)
                {
                    Model.LineCount = 1;
                }

                return Model.LineCount;
            }
            set
            {
                if (Model.LineCount == value)
                {
                    return;
                }

                Model.LineCount = value;
                OnPropertyChanged(nameof(LineCount));
            }
        }

        [GUICheckBox]
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.IsEndLine), GroupName = "Basic")]
        public bool IsEndLine
        {
            get => Model.IsEndLine;
            set
            {
                Model.IsEndLine = value;
                OnPropertyChanged(nameof(IsEndLine));
            }
        }

        [Display(ResourceType = typeof (DisplayResources), Name = nameof(DisplayResources.LabelText), GroupName = "Basic")]
        public string DisplayName
        {
            get => Model.DisplayName;
            set
            {
                Model.DisplayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        [Browsable(false)]
        public IDetailsControlAppearanceProperties Appearance
        {
            // The wrapper is created on first access from Model.Appearance. The private setter
            // replaces it and also stores its model appearance back, keeping the two paired.
            get { return _appearance ?? (_appearance = CreateAppearanceProperties(Model.Appearance)); }
            private set
            {
                _appearance = value;
                Model.Appearance = _appearance.Value;
                OnPropertyChanged(nameof(Appearance));
            }
        }

        /// <summary>
        /// The field's tree parent is cast to the details block view model, and the cast throws if
        /// the parent is anything else.
        /// </summary>
        [Browsable(false)]
        private DetailsScreenBlockViewModel BlockViewModel => (DetailsScreenBlockViewModel) ((ITreeItemViewModel) ViewModel).Parent;

        /// <summary>
        /// Places the field in the given row of the standard grid. Label-on-top spans columns 0 and
        /// 1. Stand-alone puts the label in column 0 and the control in column 1, each spanning one
        /// cell. The casts rely on the appearance kind matching LabelOnTop, which ChangeAppearance
        /// keeps in step.
        /// </summary>
        public void RestoreStandardLayout(int row)
        {
            if (LabelOnTop)
            {
                DetailsControlLabelOnTopAppearanceProperties appearance = (DetailsControlLabelOnTopAppearanceProperties)Appearance;
                
                appearance.Grid.Column = 0;
                appearance.Grid.ColumnSpan = 2;
                appearance.Grid.Row = row;
                appearance.Grid.RowSpan = 1;
                
                return;
            }

            DetailsControlLabelStandAloneAppearanceProperties appearanceStandAlone = (DetailsControlLabelStandAloneAppearanceProperties)Appearance;
            appearanceStandAlone.Label.Grid.Column = 0;
            appearanceStandAlone.Label.Grid.ColumnSpan = 1;
            appearanceStandAlone.Label.Grid.Row = row;
            appearanceStandAlone.Label.Grid.RowSpan = 1;
            appearanceStandAlone.Control.Grid.Column = 1;
            appearanceStandAlone.Control.Grid.ColumnSpan = 1;
            appearanceStandAlone.Control.Grid.Row = row;
            appearanceStandAlone.Control.Grid.RowSpan = 1;
        }

        /// <summary>
        /// Moves the field to another row while keeping its columns and spans. In stand-alone mode
        /// the label and the control move together.
        /// </summary>
        public void SetRow(int row)
        {
            if (LabelOnTop)
            {
                ((DetailsControlLabelOnTopAppearanceProperties)Appearance).Grid.Row = row;
                return;
            }

            DetailsControlLabelStandAloneAppearanceProperties appearanceStandAlone = (DetailsControlLabelStandAloneAppearanceProperties)Appearance;
            appearanceStandAlone.Label.Grid.Row = row;
            appearanceStandAlone.Control.Grid.Row = row;
        }

        /// <summary>
        /// For stand-alone fields the label's row is reported. SetRow and RestoreStandardLayout
        /// keep the control on that same row.
        /// </summary>
        public int GetRowIndex()
        {
            if (LabelOnTop)
            {
                return ((DetailsControlLabelOnTopAppearanceProperties)Appearance).Grid.Row;
            }

            return ((DetailsControlLabelStandAloneAppearanceProperties)Appearance).Label.Grid.Row;
        }

        /// <summary>
        /// Runs after Model.LabelOnTop has flipped, so the current appearance is still of the
        /// opposite kind. The new appearance is built, positioned and given the old margins before
        /// it is assigned, and the control's left margin default is swapped last.
        /// </summary>
        private void ChangeAppearance()
        {
            if (LabelOnTop)
            {
                var oldAppearance = (ControlLabelStandAloneAppearance)Appearance.Value;
                var newAppearance = (ControlLabelOnTopAppearance)CreateApperance(LabelOnTop, BlockViewModel.Properties.HasStandardLayout);

                if (BlockViewModel.Properties.HasStandardLayout)
                {
                    // Example: a stand-alone label at column 0, row 2 becomes a merged cell at
                    // column 0, row 2 spanning two columns, and Rows[2].Value is cleared to null.
                    newAppearance.Grid.Column = oldAppearance.Label.Grid.Column;
                    newAppearance.Grid.ColumnSpan = 2;
                    newAppearance.Grid.Row = oldAppearance.Label.Grid.Row;
                    newAppearance.Grid.RowSpan = oldAppearance.Control.Grid.RowSpan;
                    BlockViewModel.Properties.Rows[newAppearance.Grid.Row].Value = null;
                }

                // Label and control margin and padding carry over through Copy, which shares the
                // old thickness objects rather than duplicating them.
                newAppearance.Label.Copy(oldAppearance.Label);
                newAppearance.Control.Copy(oldAppearance.Control);
                Appearance = CreateAppearanceProperties(newAppearance);

                // The comparison is exact, so only a left margin of exactly 3 becomes 15.
                if (Appearance.Control.Margin.Left.Equals(DefaultMargin))
                {
                    Appearance.Control.Margin.Left = ControlMarginLeftLabelOnTop;
                }
            }
            else
            {
                var oldAppearance = (ControlLabelOnTopAppearance)Appearance.Value;
                var newAppearance = (ControlLabelStandAloneAppearance)CreateApperance(LabelOnTop, BlockViewModel.Properties.HasStandardLayout);

                if (BlockViewModel.Properties.HasStandardLayout)
                {
                    // Example: a label-on-top field at column 0, row 4 becomes label at column 0
                    // and control at column 1, both on row 4, and Rows[4].Value goes back to 27.
                    newAppearance.Label.Grid.Column = oldAppearance.Grid.Column;
                    newAppearance.Control.Grid.Column = oldAppearance.Grid.Column + 1;

                    newAppearance.Label.Grid.Row = oldAppearance.Grid.Row;
                    newAppearance.Control.Grid.Row = oldAppearance.Grid.Row;

                    BlockViewModel.Properties.Rows[newAppearance.Label.Grid.Row].Value = DetailsScreenBlockProperties.StandardRowHeight;
                }

                newAppearance.Label.Copy(oldAppearance.Label);
                newAppearance.Control.Copy(oldAppearance.Control);
                Appearance = CreateAppearanceProperties(newAppearance);

                // Mirrors the label-on-top branch: only a left margin of exactly 15 returns to 3.
                if (Appearance.Control.Margin.Left.Equals(ControlMarginLeftLabelOnTop))
                {
                    Appearance.Control.Margin.Left = DefaultMargin;
                }
            }
        }

        /// <summary>
        /// Re-raises the Appearance notification without replacing the object, so bound views
        /// re-read it.
        /// </summary>
        public override void RaiseAppearanceChanged()
        {
            OnPropertyChanged(nameof(Appearance));
        }

        protected override void OnEntityFieldChanged()
        {
            // DisplayName reads from the model, so only that name is re-notified when the entity
            // field changes.
            OnPropertyChanged(nameof(DisplayName));
        }
        
        #endregion
    }
    
    /// <summary>
    /// Adds a grid placement wrapper to the margin and padding editing of its base class. Both the
    /// stand-alone label and control and the label-on-top whole use it.
    /// </summary>
    public class GridDetailsControlAppearanceProperties : DetailsControlAppearanceProperties
    {
        public GridDetailsControlAppearanceProperties(GridAppearance gridAppearance, ControlAppearance controlAppearance) : base(controlAppearance)
        {
            Grid = new GridAppearanceProperties(gridAppearance);
        }

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.DetailsGridAppearance), GroupName = "Basic")]
        public GridAppearanceProperties Grid { get; private set; }
    }
}
