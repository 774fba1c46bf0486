/*
 * Creates the agent area view model under a given tree parent. Command, window and dialog services
 * are resolved from the provider on each call.
 */
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class AgentAreaViewModelFactory : IAgentAreaViewModelFactory
    {
        private readonly IServiceProvider			_provider;


        public AgentAreaViewModelFactory(IServiceProvider provider)
        {
            this._provider = provider;
        }


        //Methods (Public)
        AgentAreaViewModel IAgentAreaViewModelFactory.Create(BaseTreeViewModel parent)
        {
            // The parent is passed through unchecked. A missing registration of any of the three
            // services raises InvalidOperationException.
            return (new AgentAreaViewModel(
                parent,
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IDialogCommands>()));
        }
    }
}
