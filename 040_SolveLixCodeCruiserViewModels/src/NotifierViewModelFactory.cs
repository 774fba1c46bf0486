/*
 * Wraps a Notifier tree item model in a new NotifierViewModel, which takes no other dependencies.
 */
using SolveLix.CodeCruiser.Data.Notifiers;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Notifiers;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class NotifierViewModelFactory : ITreeViewModelFactory<NotifierViewModel>
    {
        private readonly IServiceProvider _provider;

        public NotifierViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException; a notifier view model is only created from an
        /// existing model.
        /// </summary>
        NotifierViewModel ITreeViewModelFactory<NotifierViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Casting to Notifier throws InvalidCastException for any other model type.
        /// </summary>
        NotifierViewModel ITreeViewModelFactory<NotifierViewModel>.Create(ITreeItemModel model)
        {
            return new NotifierViewModel((Notifier)model);
        }
    }
}
