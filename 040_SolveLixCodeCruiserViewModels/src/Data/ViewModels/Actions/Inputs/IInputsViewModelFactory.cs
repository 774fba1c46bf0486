namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs
{
    /// <summary>
    /// IInputsViewModelFactory
    /// </summary>
    public interface IInputsViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        InputsViewModel Create();
    }
}
