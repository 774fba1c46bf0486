/*
 * Builds the tree view model for an agent definition by wrapping the supplied model and giving it
 * the agent designer area factory.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.CodeCruiser.Data.Agents;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class AgentDefinitionViewModelFactory : ITreeViewModelFactory<AgentDefinitionViewModel>
    {
        private readonly IServiceProvider			_provider;



		public AgentDefinitionViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        AgentDefinitionViewModel ITreeViewModelFactory<AgentDefinitionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        AgentDefinitionViewModel ITreeViewModelFactory<AgentDefinitionViewModel>.Create(ITreeItemModel model)
        {
            // The cast to AgentDefinition happens first and fails with InvalidCastException for
            // other model types. Only after the cast is the designer area factory resolved, once
            // per call.
            return new AgentDefinitionViewModel((AgentDefinition)model, _provider.GetRequiredService<IAgentDesignerAreaFactory>());
        }
    }
}
