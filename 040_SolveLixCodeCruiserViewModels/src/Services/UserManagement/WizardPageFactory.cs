/*
 * Builds a step wizard page from a page descriptor. It sets the banner title, then asks each
 * control descriptor's own factory for a control, passing every factory the same unchanged
 * arguments.
 */
using SolveLix.CodeCruiser.Services;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    using Data = SolveLix.CodeCruiser.Data;

    internal sealed class WizardPageFactory : IWizardPageFactory
    {
        private readonly IWizardPageDescriptor _descriptor;


        public WizardPageFactory(IWizardPageDescriptor descriptor)
        {
            _descriptor = descriptor;
        }


        public Data.Wizards.StepWizardPage Create(
            Data.Wizards.Wizard wizard,
            IDataTypeManager dataTypesManager, 
            Data.Legacy.Controls.IControlSet controlSet, 
            Data.Contracts.Wizards._Obsolete.ControlsProperties.IControlPropertiesService controlPropertiesService, 
            Func<string, Data.Contracts.Screens.IDataSource> dataSourceProvider)
        {
            // The banner description is always left null; only the title comes from the
            // descriptor.
            var page = new Data.Wizards.StepWizardPage()
            {
                BannerTitle = _descriptor.Banner,
                BannerDescription = null,
            };

            // Controls are added in the order the descriptor yields them, so an empty sequence
            // gives a page with no controls.
            foreach (var controlDescriptor in _descriptor.Controls)
            {
                var control = controlDescriptor.Factory.Create(wizard, dataTypesManager, controlSet, controlPropertiesService, dataSourceProvider);

                page.Controls.Add(control);
            }

            return page;
        }
    }
}
