/*
 * Wraps an OpenReportsAction tree item in a new OpenReportsActionViewModel; the model is the view
 * model's only constructor argument.
 */
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class OpenReportsActionViewModelFactory : ITreeViewModelFactory<OpenReportsActionViewModel>
    {
        private readonly IServiceProvider _provider;

        public OpenReportsActionViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException, so this factory cannot produce an action view model
        /// without a model.
        /// </summary>
        OpenReportsActionViewModel ITreeViewModelFactory<OpenReportsActionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A model that is not an OpenReportsAction makes the cast throw InvalidCastException.
        /// </summary>
        OpenReportsActionViewModel ITreeViewModelFactory<OpenReportsActionViewModel>.Create(ITreeItemModel model)
        {
            return new OpenReportsActionViewModel((OpenReportsAction)model);
        }
    }
}
