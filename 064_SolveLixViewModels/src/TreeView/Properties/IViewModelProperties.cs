/*
 * Internal model properties with an Init that takes a view model, plus a nullable ViewModel.
 */
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.Properties
{
    internal interface IViewModelProperties : IModelProperties
    { 
        void Init(ITreeItemViewModel viewModel);

        ITreeItemViewModel? ViewModel { get; }
    }
}
