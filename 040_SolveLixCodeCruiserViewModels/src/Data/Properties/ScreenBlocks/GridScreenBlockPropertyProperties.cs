/*
 * Edits one grid column's header, visibility, sizing and sorting for both the property panel and
 * the grid columns editor, with each setter writing through to the model. Visible is the inverse
 * of Hidden, and BindingWidth combines AutoSize and Width into the text a grid column reads. For
 * that reason the setters of those inputs also raise the derived names.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Common.Data;
using SolveLix.ViewModels.Controls;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Properties of one grid column: header, visibility, width and sorting, edited in the panel
    /// and in the grid columns editor.
    /// </summary>
    public sealed class GridScreenBlockPropertyProperties : ScreenBlockPropertyProperties<GridScreenBlockProperty, GridScreenBlockPropertyViewModel>, IColumnsEditorColumnProperties
    {
        [Display(Name = "Label", Description = "Column header.", GroupName = "Column", Order = 1)]
        public string DisplayName
        {
            get => Model.DisplayName;
            set { Model.DisplayName = value; OnPropertyChanged(); }
        }

        [Display(Name = "Hidden", Description = "The column is not shown.", GroupName = "Column", Order = 2)]
        public bool Hidden
        {
            get => Model.Hidden;
            set
            {
                Model.Hidden = value;
                OnPropertiesChanged(nameof(Hidden), nameof(Visible));
                // The view model may be null; in that case only the model and the bindings are
                // updated.
                ViewModel?.RefreshIcon();
            }
        }

        /// <summary>
        /// Hidden from the panel; setting it goes through the Hidden setter, so both names are
        /// raised and the icon is refreshed.
        /// </summary>
        [Browsable(false)]
        public bool Visible
        {
            get => !Hidden;
            set => Hidden = !value;
        }

        [Display(Name = "Auto size", Description = "The column takes the width of its content.", GroupName = "Column", Order = 3)]
        public bool AutoSize
        {
            get => Model.AutoSize;
            set { Model.AutoSize = value; OnPropertiesChanged(nameof(AutoSize), nameof(BindingWidth)); }
        }

        [Display(Name = "Width", Description = "Width of the column when it is not auto sized.", GroupName = "Column", Order = 4)]
        public double Width
        {
            get => Model.Width;
            // Example: Width 120.5 with AutoSize off gives BindingWidth "120.5" in any culture,
            // because invariant formatting keeps the dot.
            set { Model.Width = value; OnPropertiesChanged(nameof(Width), nameof(BindingWidth)); }
        }

        /// <summary>
        /// The width as the grid column reads it: "Auto" or the width in pixels.
        /// </summary>
        [Browsable(false)]
        public string BindingWidth => AutoSize ? "Auto" : Width.ToString(CultureInfo.InvariantCulture);

        [Display(Name = "Sortable", Description = "The user may sort by the column.", GroupName = "Column", Order = 5)]
        public bool Sortable
        {
            get => Model.Sortable;
            set { Model.Sortable = value; OnPropertyChanged(); }
        }

        [Display(Name = "Sorting", Description = "Initial sorting by the column.", GroupName = "Column", Order = 6)]
        public Sorting Sorting
        {
            get => Model.Sorting;
            set { Model.Sorting = value; OnPropertyChanged(); }
        }
    }
}
