/*
 * Builds a block region that holds an inline grid. It resolves the descriptor's data source, turns
 * the descriptor's filter set into the grid's XML source filter, and adds one grid property per
 * property descriptor in order. It then wraps the grid in a named region and adds one action per
 * action descriptor. Actions are created after the region exists because each action factory
 * receives the region itself.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Data.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockFactory : IScreenBlockFactory
    {
        private readonly IScreenBlockDescriptor _descriptor;
        /// <summary>
        /// Static, so every instance and every call share one counter and region names keep
        /// counting up: the first Create gives BlockRegion1 and the next, from any factory, gives
        /// BlockRegion2.
        /// </summary>
        private static int _blockRegionIndex = 0;

        public ScreenBlockFactory(IScreenBlockDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public BlockRegion Create(
            Func<string, IDataSource> dataSourceProvider,
            Func<string, Wizard> wizardProvider)
        {
            var dataSource = dataSourceProvider(_descriptor.DataSource);

            var gridScreenBlock = new GridScreenBlock
            {
                DataSource = dataSource,
                Inline = true,
                Name = "Inline grid",
                SourceFilter = ((FilterSet)_descriptor.FilterSet?.Factory.Create(dataSource.Fields)).ToXmlString()
            };

            foreach (var propertyDescriptor in _descriptor.Properties)
            {
                var property = propertyDescriptor.Factory.Create(dataSource);

                gridScreenBlock.Properties.Add(property);
            }

            var blockRegion = new BlockRegion
            {
                Name = string.Format("BlockRegion{0}", ++_blockRegionIndex),
                ScreenBlock = gridScreenBlock
            };

            // Each action is created from the finished region, so action factories can read the
            // grid and its data source through it.
            foreach (IScreenBlockActionDescriptor actionDescriptor in _descriptor.Actions)
            {
                var action = actionDescriptor.Factory.Create(blockRegion, dataSourceProvider, wizardProvider);

                blockRegion.Actions.Add(action);
            }

            return blockRegion;
        }
    }
}
