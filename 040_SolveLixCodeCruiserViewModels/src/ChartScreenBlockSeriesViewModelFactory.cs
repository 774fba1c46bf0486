/*
 * Builds the tree view model for one chart screen block series from its model. Creation without a
 * model is not supported.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ChartScreenBlockSeriesViewModelFactory : ITreeViewModelFactory<ChartScreenBlockSeriesViewModel>
    {
        private readonly IServiceProvider			_provider;


        public ChartScreenBlockSeriesViewModelFactory(IServiceProvider provider)
        {
            this._provider = provider;
        }


        //Methods (Public)
        ChartScreenBlockSeriesViewModel ITreeViewModelFactory<ChartScreenBlockSeriesViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model is cast to ChartScreenBlockSeries, so passing the chart block model itself
        /// instead of a series fails with InvalidCastException.
        /// </summary>
        ChartScreenBlockSeriesViewModel ITreeViewModelFactory<ChartScreenBlockSeriesViewModel>.Create(ITreeItemModel model)
        {
            return new ChartScreenBlockSeriesViewModel((ChartScreenBlockSeries)model);
        }
    }
}
