/*
 * Creates a new InputsViewModel for action inputs and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IInputsViewModelFactory
    {
        InputsViewModel Create();
    }
}
