/*
 * Describes a wizard by data source, name, page descriptors and optional parameter descriptors,
 * and creates a WizardFactory bound to itself.
 */
using SolveLix.CodeCruiser.Services;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class WizardDescriptor : IWizardDescriptor
    {
        /// <summary>
        /// When omitted, Parameters is null rather than an empty sequence.
        /// </summary>
        public WizardDescriptor(string dataSource, string name, IEnumerable<IWizardPageDescriptor> pages, IEnumerable<IWizardParameterDescriptor> parameters = null)
        {
            DataSource = dataSource;
            Name = name;
            Pages = pages;
            Parameters = parameters;
            Factory = new WizardFactory(this);
        }


        public string DataSource { get; }

        public string Name { get; }

        public IEnumerable<IWizardPageDescriptor> Pages { get; }

        public IEnumerable<IWizardParameterDescriptor> Parameters { get; }

        public IWizardFactory Factory { get; }
    }
}
