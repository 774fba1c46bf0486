/*
 * Builds the tree view model for an action implementation parameter by wrapping a given tree item
 * model. The parameterless overload is not supported.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ActionImplementationParameterViewModelFactory : ITreeViewModelFactory<ActionImplementationParameterViewModel>
    {
        private readonly IServiceProvider			_provider;



		public ActionImplementationParameterViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        /// <summary>
        /// Throws NotSupportedException, so this factory makes a parameter view model only from an
        /// existing model.
        /// </summary>
        ActionImplementationParameterViewModel ITreeViewModelFactory<ActionImplementationParameterViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        ActionImplementationParameterViewModel ITreeViewModelFactory<ActionImplementationParameterViewModel>.Create(ITreeItemModel model)
        {
            // The cast to ActionImplementationParameter raises InvalidCastException for any other
            // model type, and a null model is passed on as null. No service is resolved here.
            return new ActionImplementationParameterViewModel((ActionImplementationParameter)model);
        }
    }
}
