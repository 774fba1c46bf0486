namespace SolveLix.CodeCruiser.ViewModels.Login
{
    /// <summary>
    /// ISignInDialogViewModelFactory
    /// </summary>
    public interface ISignInDialogViewModelFactory
    {
        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        SignInDialogViewModel Create();
    }
}
