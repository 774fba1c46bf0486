/*
 * An edit-wizard action export. It adds entity-key inputs to the wizard data in
 * WizardActionExport. HasKey is true with one or more key inputs, and IsMultiKey needs two or
 * more. Its result type wraps the wizard model's type.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public sealed class EditWizardActionExport : WizardActionExport, IActionWithEntityKey
    {
        public EditWizardActionExport(string name, IWizard wizard, UsedService wizardService, UsedService commonWizardService, InputDeclarations inputs, List<string> dependsOnBlocks) : base(name, wizard, wizardService, commonWizardService, inputs, dependsOnBlocks)
        {
        }

        public bool HasKey
        {
            get { return Keys.Any(); }
        }

        public bool IsMultiKey
        {
            get { return Keys.Count > 1; }
        }

        public IReadOnlyCollection<InputDeclaration> Keys
        {
            get { return Inputs.Get(LinkType.EntityKey); }
        }

        public override ActionType ActionType
        {
            get { return ActionType.WizardEdit; }
        }

        public override string GetClrReturnTypeName(IExportDataTypeManager typesManager)
        {
            // Wraps the model's type code name. For example, a model type named "Customer" gives
            // "WizardEditResult<Customer>".
            return $"WizardEditResult<{typesManager.GetTypeCodeName(Wizard.Model.DataType, false, false)}>";
        }
    }
}
