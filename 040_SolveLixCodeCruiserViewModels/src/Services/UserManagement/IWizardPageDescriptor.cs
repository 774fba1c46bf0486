/*
 * Describes a wizard page by banner text and its control descriptors, paired with a page factory.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardPageDescriptor : IModelFactory<IWizardPageFactory>
    {
        string Banner { get; }
        IEnumerable<IWizardControlDescriptor> Controls { get; }
    }
}
