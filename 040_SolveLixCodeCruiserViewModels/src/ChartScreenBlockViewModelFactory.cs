/*
 * Builds the chart screen block tree view model by wrapping a ChartScreenBlock model. The
 * parameterless Create throws NotSupportedException.
 */
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ChartScreenBlockViewModelFactory : ITreeViewModelFactory<ChartScreenBlockViewModel>
    {
        private readonly IServiceProvider			_provider;


        public ChartScreenBlockViewModelFactory(IServiceProvider provider)
        {
            this._provider = provider;
        }


        //Methods (Public)
        ChartScreenBlockViewModel ITreeViewModelFactory<ChartScreenBlockViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The view model receives only the model. A series, or any other tree item type, passed
        /// here raises InvalidCastException at the cast.
        /// </summary>
        ChartScreenBlockViewModel ITreeViewModelFactory<ChartScreenBlockViewModel>.Create(ITreeItemModel model)
        {
            return new ChartScreenBlockViewModel((ChartScreenBlock)model);
        }
    }
}
