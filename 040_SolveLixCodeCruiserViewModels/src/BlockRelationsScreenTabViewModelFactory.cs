/*
 * Creates the block relations tab of a screen view model. It is given the parent screen, the block
 * relation dialog factory, and command, window, exception log and dialog services resolved from
 * the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class BlockRelationsScreenTabViewModelFactory : IBlockRelationsScreenTabViewModelFactory
    {
        private readonly IServiceProvider			_provider;



		public BlockRelationsScreenTabViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }

        BlockRelationsScreenTabViewModel IBlockRelationsScreenTabViewModelFactory.Create(ScreenViewModel parent)
        {
            // The tab receives the dialog factory rather than a dialog view model. Each dialog is
            // therefore made on demand through that factory's Create, which takes a screen and a
            // relation collection.
            return(new BlockRelationsScreenTabViewModel(
                parent,
                _provider.GetRequiredService<IBlockRelationDialogViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>(),
                _provider.GetRequiredService<IDialogCommands>()));
        }
    }
}
