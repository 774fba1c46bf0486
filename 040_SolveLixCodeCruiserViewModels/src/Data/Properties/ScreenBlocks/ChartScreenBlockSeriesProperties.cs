/*
 * Edits one measure of a chart block: its label, how grouped values are combined and how dates are
 * grouped. Each setter writes to the model and raises only its own name.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks
{
    /// <summary>
    /// Properties of one measure of a chart block.
    /// </summary>
    public sealed class ChartScreenBlockSeriesProperties : ScreenBlockPropertyProperties<ChartScreenBlockSeries, ChartScreenBlockSeriesViewModel>
    {
        [Display(Name = "Label", Description = "Name shown for this measure.", GroupName = "What to show", Order = 1)]
        public string DisplayName
        {
            get => Model.DisplayName;
            set
            {
                Model.DisplayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        [Display(Name = "Calculation", Description = "How the values of each group are combined.", GroupName = "What to show", Order = 2)]
        public ChartAggregation Aggregation
        {
            get => Model.Aggregation;
            set
            {
                Model.Aggregation = value;
                OnPropertyChanged(nameof(Aggregation));
            }
        }

        /// <summary>
        /// Date grouping sits in a separate panel group from the label and the calculation.
        /// </summary>
        [Display(Name = "Date grouping", Description = "How dates are grouped.", GroupName = "How to group", Order = 1)]
        public ChartDateGrouping DateGrouping
        {
            get => Model.DateGrouping;
            set
            {
                Model.DateGrouping = value;
                OnPropertyChanged(nameof(DateGrouping));
            }
        }

        /// <summary>
        /// Called by the base after the linked entity field changes; only DisplayName is raised, so
        /// the label is reread while calculation and date grouping keep their values.
        /// </summary>
        protected override void OnEntityFieldChanged() => OnPropertyChanged(nameof(DisplayName));
    }
}
