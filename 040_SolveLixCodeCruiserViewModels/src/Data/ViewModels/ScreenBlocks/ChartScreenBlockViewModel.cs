/*
 * Wraps a ChartScreenBlock model as a screen block view model whose generic arguments tie it to
 * ChartScreenBlockSeries children, ChartScreenBlockProperties and its own type; the constructor
 * only forwards the model.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks
{
    /// <summary>
    /// Interactivity wrapper for the ChartScreenBlock object
    /// </summary>
    [AddNew(typeof(SolveLix.CodeCruiser.ViewModels.Properties.Resources), "ChartScreenBlock", NameSuffix = "NewChartScreenBlock", IconFileName = "screen-block-chart")]
    public sealed class ChartScreenBlockViewModel : ScreenBlockViewModel<ChartScreenBlock, ChartScreenBlockSeries, ChartScreenBlockProperties, ChartScreenBlockViewModel>
    {
        public ChartScreenBlockViewModel(ChartScreenBlock model)
            : base(model)
        { }

        /// <summary>
        /// Uses the same key as the IconFileName in the AddNew attribute above.
        /// </summary>
        public override string DefaultIconName => "screen-block-chart";
    }
}
