/*
 * Builds a wizard over the data source named by the descriptor. It adds one parameter per
 * parameter descriptor when any are given, then one page per page descriptor in descriptor order.
 * Each page factory receives the wizard under construction along with the control services and
 * data source provider. The control factories in this namespace use that wizard to find model
 * members by name.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardFactory : IWizardFactory
    {
        private readonly IWizardDescriptor _descriptor;

        public WizardFactory(IWizardDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public Wizard Create(
            IDataTypeManager dataTypesManager,
            IControlSet controlSet,
            IControlPropertiesService controlPropertiesService,
            Func<string, IDataSource> dataSourceProvider)
        {
            // The data source is passed to the constructor rather than set later, so the wizard
            // already has its model before any page is created.
            var wizard = new Wizard(dataSourceProvider(_descriptor.DataSource))
            {
                Name = _descriptor.Name
            };
            
            // Parameters may be null and are then skipped, but Pages has no such check: a null
            // Pages list throws NullReferenceException in the loop below.
            if (_descriptor.Parameters != null)
            {
                foreach (IWizardParameterDescriptor parameterDescriptor in _descriptor.Parameters)
                {
                    wizard.Parameters.Add(parameterDescriptor.Factory.Create());
                }
            }
            
            foreach (IWizardPageDescriptor page in _descriptor.Pages)
            {
                var stepPage = page.Factory.Create(wizard, dataTypesManager, controlSet, controlPropertiesService, dataSourceProvider);

                wizard.Items.Add(stepPage);
            }

            return wizard;
        }
    }
}
