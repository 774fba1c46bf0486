/*
 * Describes one wizard page as a banner text and its control descriptors. It creates a
 * WizardPageFactory bound to itself, which turns those descriptors into the page's controls.
 */
using SolveLix.CodeCruiser.Services;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardPageDescriptor : IWizardPageDescriptor
    {
        public WizardPageDescriptor(string banner, IEnumerable<IWizardControlDescriptor> controls)
        {
            Banner = banner;
            Controls = controls;
            Factory = new WizardPageFactory(this);
        }


        public string Banner { get; }

        public IEnumerable<IWizardControlDescriptor> Controls { get; }

        public IWizardPageFactory Factory { get; }
    }
}
