/*
 * Builds the block region tree view model from a BlockRegion model. The add-children service, the
 * action-type folder area factory and the settings service are taken from the provider.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class BlockRegionViewModelFactory : ITreeViewModelFactory<BlockRegionViewModel>
    {
        private readonly IServiceProvider			_provider;



		public BlockRegionViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        BlockRegionViewModel ITreeViewModelFactory<BlockRegionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model is cast first, so a wrong model type fails with InvalidCastException before
        /// any service lookup. The area is passed as a factory rather than as a built area, which
        /// leaves the creation of the action-type folder area to the region view model.
        /// </summary>
        BlockRegionViewModel ITreeViewModelFactory<BlockRegionViewModel>.Create(ITreeItemModel model)
        {
            return new BlockRegionViewModel(
                (BlockRegion)model,
                _provider.GetRequiredService<IAddChildrenService>(),
                _provider.GetRequiredService<IActionTypeFolderAreaViewModelFactory>(),
                _provider.GetRequiredService<ISettingsService>());
        }
    }
}
