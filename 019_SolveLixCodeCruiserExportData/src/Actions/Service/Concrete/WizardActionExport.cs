/*
 * Common base for wizard action exports. It keeps the wizard, the wizard's own service, the common
 * wizard service and the blocks the action depends on. Wizard parameters are the inputs linked as
 * wizard parameters. Both services are reported as extra used services. The entity key type is
 * available only when the wizard model is an entity.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public abstract class WizardActionExport : ActionExport
    {
        protected WizardActionExport(string name,
            IWizard wizard,
            UsedService wizardService,
            UsedService commonWizardService,
            InputDeclarations inputs,
            List<string> dependsOnBlocks) : base(name, inputs, false)
        {
            Wizard = wizard;
            WizardService = wizardService;
            CommonWizardService = commonWizardService;

            // A null list becomes empty, so DependsOnBlocks is never null.
            DependsOnBlocks = dependsOnBlocks ?? new List<string>();
        }

        public UsedService CommonWizardService { get; set; }

        public IWizard Wizard { get; private set; }

        /// <summary>
        /// Returns null when the wizard model is not an IEntity. Callers must handle a missing key
        /// type.
        /// </summary>
        public string GetEntityKeyManagedTypeName(IExportDataTypeManager manager)
        {
            var withKey = Wizard.Model as IEntity;
            if (withKey == null)
                return null;

            return manager.GetTypeCodeName(withKey.KeyDataTypeKey, false, false);
        }

        public UsedService WizardService { get; private set; }

        public IReadOnlyCollection<InputDeclaration> Parameters
        {
            get { return Inputs.Get(LinkType.WizardParameter); }
        }

        /// <summary>
        /// Reads the wizard's own flag, not whether any parameter inputs exist. The two can
        /// therefore disagree.
        /// </summary>
        public bool HasParameters
        {
            get { return Wizard.HasParameters; }
        }

        public List<string> DependsOnBlocks { get; private set; }

        /// <summary>
        /// Common wizard service first, then the wizard service.
        /// </summary>
        protected override IEnumerable<UsedService> GetExtraUsedServices()
        {
            yield return CommonWizardService;
            yield return WizardService;
        }
    }
}
