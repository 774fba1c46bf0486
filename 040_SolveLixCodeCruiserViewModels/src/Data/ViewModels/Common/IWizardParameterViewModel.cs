namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common
{
    /// <summary>
    /// Typed member that wizard controls can bind to as a wizard parameter.
    /// </summary>
    public interface IWizardParameterViewModel : ITypedMemberViewModel
    {
    }
}
