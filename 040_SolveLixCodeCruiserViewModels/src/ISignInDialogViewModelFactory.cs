/*
 * Creates a new sign-in dialog view model and takes no arguments.
 */
using SolveLix.CodeCruiser.ViewModels.SignIn;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ISignInDialogViewModelFactory
    {
        SignInDialogViewModel Create();
    }
}
