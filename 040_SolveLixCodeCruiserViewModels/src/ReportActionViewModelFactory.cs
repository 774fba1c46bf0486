/*
 * Maps a report-action tree item to its view model. The cast model is the only dependency, so no
 * service is resolved from the provider.
 */
using System;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ReportActionViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Actions.ReportActionViewModel>
    {
        private readonly IServiceProvider _provider;

        public ReportActionViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Actions.ReportActionViewModel ITreeViewModelFactory<Data.ViewModels.Actions.ReportActionViewModel>.Create()
        {
            // Always throws NotSupportedException, because this factory needs a model to wrap.
            throw new NotSupportedException();
        }

        Data.ViewModels.Actions.ReportActionViewModel ITreeViewModelFactory<Data.ViewModels.Actions.ReportActionViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Throws InvalidCastException unless the model passed in is a ReportAction.
            return new Data.ViewModels.Actions.ReportActionViewModel((SolveLix.CodeCruiser.Data.Actions.ReportAction)model);
        }
    }
}
