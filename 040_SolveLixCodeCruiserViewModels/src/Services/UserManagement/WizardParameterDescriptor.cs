using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    /// <summary>
    /// Names one wizard parameter; controls can bind to it when the model has no member of that
    /// name.
    /// </summary>
    internal sealed class WizardParameterDescriptor : IWizardParameterDescriptor
    {
        public WizardParameterDescriptor(string name)
        {
            Name = name;
            Factory = new WizardParameterFactory(this);
        }


        public string Name { get; }

        public IWizardParameterFactory Factory { get; }
    }
}
