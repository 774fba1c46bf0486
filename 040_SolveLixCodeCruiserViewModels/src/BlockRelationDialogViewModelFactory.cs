/*
 * Creates the block relation dialog view model for a screen. The caller's screen and relation
 * collection are combined with command, dialog and window services resolved from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using System.Collections.ObjectModel;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class BlockRelationDialogViewModelFactory : IBlockRelationDialogViewModelFactory
    {
        private readonly IServiceProvider			_provider;



		public BlockRelationDialogViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }

        BlockRelationDialogViewModel IBlockRelationDialogViewModelFactory.Create(
            ScreenViewModel screen,
            ObservableCollection<ScreenBlockRelationViewModel> relations)
        {
            // The screen and relations arguments are passed on unchecked. Only the three services
            // are resolved per call, and a missing registration raises InvalidOperationException.
            return(new BlockRelationDialogViewModel(
                screen,
                relations,
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IDialogCommands>(),
                _provider.GetRequiredService<IWindowsService>()));
        }
    }
}
