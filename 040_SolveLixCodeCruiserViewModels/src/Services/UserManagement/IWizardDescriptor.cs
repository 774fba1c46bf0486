/*
 * Describes a wizard by name and data source with page and parameter descriptors, paired with a
 * factory returning a Wizard.
 */
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    public interface IWizardDescriptor : IModelFactory<IWizardFactory>
    {
        string DataSource { get; }
        string Name { get; }
        IEnumerable<IWizardPageDescriptor> Pages { get; }
        IEnumerable<IWizardParameterDescriptor> Parameters { get; }
    }
}
