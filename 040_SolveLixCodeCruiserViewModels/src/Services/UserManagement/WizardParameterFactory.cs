/*
 * Turns a wizard parameter descriptor into a new wizard parameter, copying only its name.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    using Data = SolveLix.CodeCruiser.Data;

    internal sealed class WizardParameterFactory : IWizardParameterFactory
    {
        private readonly IWizardParameterDescriptor _descriptor;


        public WizardParameterFactory(IWizardParameterDescriptor descriptor)
        {
            _descriptor = descriptor;
        }


        /// <summary>
        /// Each call returns a new object, so parameters built from one descriptor are never the
        /// same instance.
        /// </summary>
        public Data.Wizards.WizardParameter Create()
        {
            return new Data.Wizards.WizardParameter()
            {
                Name = _descriptor.Name,
            };
        }
    }
}
