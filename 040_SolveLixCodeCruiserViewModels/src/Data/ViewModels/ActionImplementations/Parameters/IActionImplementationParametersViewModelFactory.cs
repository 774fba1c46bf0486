namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters
{
    /// <summary>
    /// IActionImplementationParametersViewModelFactory
    /// </summary>
    public interface IActionImplementationParametersViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        ActionImplementationParametersViewModel Create();
    }
}
