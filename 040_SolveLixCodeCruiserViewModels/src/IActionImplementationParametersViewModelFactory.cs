/*
 * Declares a parameterless factory contract that returns an
 * ActionImplementationParametersViewModel.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IActionImplementationParametersViewModelFactory
    {
        ActionImplementationParametersViewModel Create();
    }
}
