/*
 * Names one wizard parameter and carries the factory that creates it.
 */
namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardParameterDescriptor : IModelFactory<IWizardParameterFactory>
    {
        string Name { get; }
    }
}
