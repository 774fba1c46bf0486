/*
 * Wraps a ChartScreenBlockSeries model as a screen-block property view model typed with
 * ChartScreenBlockSeriesProperties, passing the model straight to the base.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ScreenBlocks;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks
{
    public sealed class ChartScreenBlockSeriesViewModel : ScreenBlockPropertyViewModel<ChartScreenBlockSeries, ChartScreenBlockSeriesProperties>
    {
        public ChartScreenBlockSeriesViewModel(ChartScreenBlockSeries model)
            : base(model)
        { }

        public override string DefaultIconName
        {
            // Returns the same fixed icon key for every instance.
            get { return "screen-block-property-details"; }
        }
    }
}
