/*
 * Builds the tree view model for an Azure connection by casting the supplied tree item model. The
 * parameterless overload throws NotSupportedException.
 */
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class AzureConnectionViewModelFactory : ITreeViewModelFactory<AzureConnectionViewModel>
    {
        private readonly IServiceProvider			_provider;



		public AzureConnectionViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        AzureConnectionViewModel ITreeViewModelFactory<AzureConnectionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        AzureConnectionViewModel ITreeViewModelFactory<AzureConnectionViewModel>.Create(ITreeItemModel model)
        {
            // The view model receives only the model. A model that is not an AzureConnection
            // raises InvalidCastException at the cast.
            return new AzureConnectionViewModel((AzureConnection)model);
        }
    }
}
